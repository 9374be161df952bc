/*
 * Carries one driver checklist row for a manifest, the element type GetDriverChecklistsAsync
 * deserializes. Accepted is a plain DateTime with no offset, unlike the depart request's
 * timestamp.
 */
using Obdero.Contracts.Frontend.Freight.GetDriverChecklistsForManifest;
using Obdero.ErpShared.Enums.Freight.Fleet;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses
{
    public class DTDriverChecklistForManifestReturned : IDriverChecklistForManifestReturned
    {
        public int DriverChecklistId { get; set; }

        public DriverChecklistType Type { get; set; }

        public string FleetCode { get; set; }

        public string Driver { get; set; }

        public string Device { get; set; }

        public DateTime Accepted { get; set; }
    }
}
