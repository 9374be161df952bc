/*
 * Wraps the geofence id that DeleteGeofenceAsync puts into the geofences/{ID} path.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTDeleteGeofenceRequest
    {
        public int ID { get; set; }
    }
}
