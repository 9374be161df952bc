/*
 * Concrete wrapper that GetGeofenceGroupsAsync passes to ToResultAsync, so the result can be
 * returned as IGeofenceGroups.
 */
using Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    class DTGeofenceGroups : IGeofenceGroups
    {
        public IEnumerable<DTGeofenceGroup> GeofenceGroups { get; set; }

        /// <summary>
        /// Covariance lets the concrete sequence serve as IGeofenceGroup items without conversion.
        /// </summary>
        IEnumerable<IGeofenceGroup> IGeofenceGroups.GeofenceGroups => GeofenceGroups;
    }
}
