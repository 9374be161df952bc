/*
 * Latitude and longitude pair implementing the IPoint contract from the geofence read namespace.
 */
using Obdero.Contracts.Frontend.Geofences.GetGeofences;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTGetGeofencePoint : IPoint
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
