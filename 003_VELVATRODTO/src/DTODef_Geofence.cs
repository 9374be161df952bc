/*
 * Defines geofences. Each Geofence is either a circle, built from CenterLat, CenterLong and
 * CheckRadius, or a polygon of GeofencePoint vertices, with IsCircle choosing which, and it may
 * name the depot it belongs to. BranchGeofences bundles a branch's fences with a LastUpdatedUTC
 * stamp. Copy builds an independent duplicate, and Dispose empties a fence's point list.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class Geofence
    {
        public int GeofenceID { get; set; }

        public string Name { get; set; }

        public double CenterLat { get; set; }

        public double CenterLong { get; set; }

        public double CheckRadius { get; set; }

        public bool IsCircle { get; set; }

        public List<GeofencePoint> Points { get; set; }

        public GeofenceDepot Depot { get; set; }

        /// <summary>
        /// Builds new GeofencePoint objects in a new list and copies the depot through
        /// GeofenceDepot.Copy, so editing or disposing the copy leaves this fence untouched; a null
        /// Points or Depot stays null in the copy.
        /// </summary>
        public Geofence Copy()
        {
            Geofence res = new Geofence();
            res.GeofenceID = GeofenceID;
            res.Name = Name;
            res.CenterLat = CenterLat;
            res.CenterLong = CenterLong;
            res.CheckRadius = CheckRadius;
            res.IsCircle = IsCircle;
            if (Points != null)
            {
                res.Points = new List<GeofencePoint>();
                foreach (var pt in Points)
                {
                    GeofencePoint newPoint = new GeofencePoint();
                    newPoint.Lat = pt.Lat;
                    newPoint.Lng = pt.Lng;
                    res.Points.Add(newPoint);
                }
            }
            if (Depot != null)
            {
                res.Depot = Depot.Copy();
            }
            
            return res;
        }

        /// <summary>
        /// Points is emptied in place before being dropped, so anything else holding this same list
        /// instance sees it empty; a list made by Copy is separate and is not affected.
        /// </summary>
        public void Dispose()
        {
            if(Points != null)
            {
                Points.Clear();
                Points = null;
            }
            if(Depot != null)
            {
                Depot = null;
            }
        }
    }

    public class GeofencePoint
    {
        public double Lat { get; set; }

        public double Lng { get; set; }
    }

    public class BranchGeofences
    {
        public int BranchID { get; set; }
        
        public long LastUpdatedUTC { get; set; }

        public List<Geofence> Geofences { get; set; }
    }

    public class GeofenceDepot
    {
        public int DepotID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Both members are an int and an immutable string, so this member-wise copy shares nothing
        /// mutable with the original.
        /// </summary>
        public GeofenceDepot Copy()
        {
            var res = new GeofenceDepot();

            res.DepotID = DepotID;
            res.Name = Name;

            return res;
        }
    }
}
