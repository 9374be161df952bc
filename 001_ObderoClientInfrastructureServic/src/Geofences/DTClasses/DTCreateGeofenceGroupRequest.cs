/*
 * Holds the name, entity id and colour that CreateGeofenceGroupAsync posts as JSON to
 * geofence-groups.
 */
using Obdero.Contracts.Frontend.Geofences.CreateGeofence;


namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTCreateGeofenceGroupRequest
    {
        public string Name { get; set; }

        public int EntityId { get; set; }

        public int Colour { get; set; }
    }
}
