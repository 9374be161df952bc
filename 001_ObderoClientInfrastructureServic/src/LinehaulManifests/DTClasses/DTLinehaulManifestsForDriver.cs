/*
 * Wraps a driver's list of manifests, the payload GetLinehaulManifestsForDriverAsync reads. The
 * explicit property hands the concrete list to interface callers as the same reference.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTLinehaulManifestsForDriver : ILinehaulManifestsForDriver
    {
        public List<DTLinehaulManifestForDriver> MyLinehaulManifests { get; set; }

        IEnumerable<ILinehaulManifestForDriver> ILinehaulManifestsForDriver.MyLinehaulManifests => MyLinehaulManifests;
    }
}
