/*
 * One checklist item selection: the item id, its description and whether it was selected.
 */
namespace Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

public interface IDriverChecklistSelectionToCreate
{
    int DriverChecklistItemId { get; }
    string DriverChecklistItemDescription { get; }
    bool Selected { get; }
}
