/*
 * Implements IUpdateGeofenceRequest as the body UpdateGeofenceAsync puts. Its ID also forms the
 * geofences/{ID} path, so it must name the geofence being changed. The other fields match the
 * create request.
 */
using Obdero.Contracts.Frontend.Geofences.UpdateGeofence;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTUpdateGeofenceRequest
        : IUpdateGeofenceRequest
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int GroupId { get; set; }

        public int? DepotId { get; set; }

        public int? SenderReceiverId { get; set; }

        public IEnumerable<IPoint> Shell { get; set; }

        public IEnumerable<IEnumerable<IPoint>> Holes { get; set; }
    }
}
