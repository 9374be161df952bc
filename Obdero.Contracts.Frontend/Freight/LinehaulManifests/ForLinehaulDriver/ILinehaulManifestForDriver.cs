/*
 * Exposes one linehaul manifest's pickups and deliveries as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;

public interface ILinehaulManifestForDriver
{
    IEnumerable<ILinehaulPickupOrDelivery> LinehaulPickupsAndDeliveries { get; }
}
