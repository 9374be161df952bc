namespace Obdero.Contracts.Frontend.Freight.CreateDriverCheckListSelections;

public interface IDriverChecklistToCreate
{
}
