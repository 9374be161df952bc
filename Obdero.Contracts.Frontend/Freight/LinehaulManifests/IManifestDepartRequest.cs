/*
 * Empty request contract for departing a manifest; declares no members.
 */
namespace Obdero.Contracts.Frontend.Freight.LinehaulManifests;

public interface IManifestDepartRequest
{
}
