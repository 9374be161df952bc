/*
 * Holds one GPS fix with its device time and source; ToString gives a one-line text form and Copy
 * a member-by-member duplicate.
 */
using System;

namespace VELVATRO.DTO
{
    public class GpsPosition
    {
        /// <summary>
        /// Indices follow ToString's argument order: 0 and 1 are latitude and longitude to eight
        /// decimals, 2 is speed padded as 000.00 (5.5 gives 005.50), 3 is DeviceLocalTime, 4 is
        /// satellites, 5 is accuracy and 6 is provider. GpsTime, Heading, Fixed and Location are
        /// not shown.
        /// </summary>
        private const string _toStringFormat = "time:{3} - acc:{5} - speed:{2:000.00} - pvd:{6} - SIV:{4} - lat/lng: {0:F8}/{1:F8}";
        public double   Latitude { get; set; }

        public double   Longitude { get; set; }

        public double Speed { get; set; }

        public Single   Heading { get; set; }

        public DateTime GpsTime { get; set; }

        public DateTime DeviceLocalTime { get; set; }

        public string   Provider { get; set; }

        public bool     Fixed { get; set; }

        public string   Location { get; set; }

        public Int32    SatellitesInView { get; set; }

        public Single   Accuracy { get; set; }

        public override string ToString() {
            return String.Format(_toStringFormat, Latitude, Longitude, Speed, DeviceLocalTime, SatellitesInView, Accuracy, Provider);
        }

        /// <summary>
        /// Every member is a value type or an immutable string, so the copy shares nothing mutable
        /// with the original.
        /// </summary>
        public GpsPosition Copy()
        {
            var res = new GpsPosition();

            res.Latitude = Latitude;
            res.Longitude = Longitude;
            res.Speed = Speed;
            res.Heading = Heading;

            res.GpsTime = GpsTime;
            res.DeviceLocalTime = DeviceLocalTime;
            res.Provider = Provider;
            res.Fixed = Fixed;
            res.Location = Location;
            res.SatellitesInView = SatellitesInView;
            res.Accuracy = Accuracy;

            return res;
        }
    }
}
