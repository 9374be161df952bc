/*
 * Implements ICreateGeofenceRequest as the body CreateGeofenceAsync posts to geofences. It carries
 * a name, a group, optional depot and sender-receiver ids, an outer shell of points and any number
 * of holes.
 */
using Obdero.Contracts.Frontend.Geofences.CreateGeofence;

using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTCreateGeofenceRequest : ICreateGeofenceRequest
    {
        public string Name { get; set; }

        public int GroupId { get; set; }

        public int? DepotId { get; set; }

        public int? SenderReceiverId { get; set; }

        public IEnumerable<IPoint> Shell { get; set ; }

        public IEnumerable<IEnumerable<IPoint>> Holes { get; set; }
    }
}
