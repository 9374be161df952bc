/*
 * Update body for one geofence: the outer ring of points in Shell, any inner rings in Holes, and
 * DepotID and SenderReceiverID, either of which may be null.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses
{
    public class DTUpdateGeofenceRequest
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int GroupID { get; set; }
        public IEnumerable<DTPoint> Shell { get; set; }
        public IEnumerable<IEnumerable<DTPoint>> Holes { get; set; }
        public int? DepotID { get; set; }
        public int? SenderReceiverID { get; set; }
    }
}
