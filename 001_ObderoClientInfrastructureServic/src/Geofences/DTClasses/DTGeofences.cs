/*
 * Holds the geofences as concrete DTGeofence items and exposes that same sequence through the
 * explicit IGeofences member.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Geofences.GetGeofences;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTGeofences : IGeofences
    {
        public IEnumerable<DTGeofence> Geofences { get; set; }
        IEnumerable<IGeofence> IGeofences.Geofences => Geofences;
    }
}
