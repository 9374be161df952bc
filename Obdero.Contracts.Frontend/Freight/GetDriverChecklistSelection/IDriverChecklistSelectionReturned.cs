/*
 * Empty contract for a driver checklist selection result; declares no members.
 */
namespace Obdero.Contracts.Frontend.Freight.GetDriverChecklistSelection;

public interface IDriverChecklistSelectionReturned
{
}
