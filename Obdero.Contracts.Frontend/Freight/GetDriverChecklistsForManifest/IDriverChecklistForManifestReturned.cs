/*
 * Empty contract for a driver checklist returned per manifest; no members.
 */
namespace Obdero.Contracts.Frontend.Freight.GetDriverChecklistsForManifest;

public interface IDriverChecklistForManifestReturned
{
}
