/*
 * Wraps a sequence of DTGeofenceGroup under a GeofenceGroups property, without any interface.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTGeofenceGroupReturned
    {
        public IEnumerable<DTGeofenceGroup> GeofenceGroups { get; set; }
    }
}
