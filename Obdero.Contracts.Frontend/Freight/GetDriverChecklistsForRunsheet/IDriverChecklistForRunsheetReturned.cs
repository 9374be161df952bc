/*
 * Empty contract for a driver checklist returned per runsheet; no members.
 */
namespace Obdero.Contracts.Frontend.Freight.GetDriverChecklistsForRunsheet;

public interface IDriverChecklistForRunsheetReturned
{
}
