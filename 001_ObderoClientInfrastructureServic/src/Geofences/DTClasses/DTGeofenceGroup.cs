/*
 * Geofence group record implementing IGeofenceGroup. It is the element type of DTGeofenceGroups,
 * the type GetGeofenceGroupsAsync asks ToResultAsync for.
 */
using Obdero.Contracts.Frontend.GeofenceGroups.GetGeofenceGroups;

using System;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTGeofenceGroup : IGeofenceGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Colour { get; set; }

        public int EntityId { get; set; }

        public bool Inactive { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public string CreatedBy { get; set; }
    }
}
