/*
 * Latitude and longitude pair implementing the IPoint contract for geofence creation;
 * DTUpdateGeofenceRequest uses it.
 */
using Obdero.Contracts.Frontend.Geofences.CreateGeofence;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTPoint : IPoint
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
