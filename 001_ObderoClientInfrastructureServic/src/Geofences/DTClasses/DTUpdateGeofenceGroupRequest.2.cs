/*
 * Update body for a geofence group: its name and an integer colour.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTUpdateGeofenceGroupRequest
    {
        public string Name { get; set; }

        public int Colour { get; set; }
    }
}
