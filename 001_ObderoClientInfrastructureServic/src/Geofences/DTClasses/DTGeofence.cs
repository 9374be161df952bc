/*
 * Geofence record readable through IGeofence, with an inactive flag and creation audit fields.
 * Shell and Holes are typed with the concrete DTGetGeofencePoint, and explicit interface members
 * expose those same collections as IPoint sequences.
 */
using Obdero.Contracts.Frontend.Geofences.GetGeofences;
using System;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTGeofence : IGeofence
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int GroupId { get; set; }

        public int? DepotId { get; set; }

        public int? SenderReceiverId { get; set; }

        public IEnumerable<DTGetGeofencePoint> Shell { get; set; }

        public IEnumerable<IEnumerable<DTGetGeofencePoint>> Holes { get; set; }

        public bool Inactive { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public int Colour { get; set; }

        /// <summary>
        /// IEnumerable covariance lets the DTGetGeofencePoint sequence be returned as IPoint
        /// without building a new collection.
        /// </summary>
        IEnumerable<IPoint> IGeofence.Shell => Shell;

        IEnumerable<IEnumerable<IPoint>> IGeofence.Holes => Holes;
    }
}
