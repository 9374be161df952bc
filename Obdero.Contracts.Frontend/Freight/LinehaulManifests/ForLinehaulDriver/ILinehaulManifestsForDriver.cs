/*
 * Exposes a driver's linehaul manifests as one enumerable sequence of ILinehaulManifestForDriver.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;

public interface ILinehaulManifestsForDriver
{
    IEnumerable<ILinehaulManifestForDriver> MyLinehaulManifests { get; }
}
