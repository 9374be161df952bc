/*
 * Empty contract for a single linehaul pickup or delivery entry.
 */
namespace Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;

public interface ILinehaulPickupOrDelivery
{
}
