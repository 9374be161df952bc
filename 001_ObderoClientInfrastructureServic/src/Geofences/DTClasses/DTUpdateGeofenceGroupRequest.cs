/*
 * Body that UpdateGeofenceGroupsAsync puts to geofence-groups/{groupId}. The path uses that
 * separate groupId argument, not this Id.
 */
using Obdero.Contracts.Frontend.Geofences.CreateGeofence;


namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTUpdateGeofenceGroupRequest
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int EntityId { get; set; }

        public int Colour { get; set; }
    }
}
