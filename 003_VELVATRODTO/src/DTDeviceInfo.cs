using System;

namespace VELVATRO.DTO
{
    public class DTDeviceInfo
    {
        /// <summary>
        /// The id of the entity (in the context of this device).
        /// </summary>
        public int EntityID { get; set; }

        public int FleetID { get; set; }
        public string FleetCode { get; set; }

        /// <summary>
        /// An id or GUID unique to the device.
        /// </summary>
        public string DeviceID { get; set; }

        public string DeviceCode { get; set; }

        public int DriverID { get; set; }
        public string DriverName { get; set; }

        /// <summary>
        /// Both UTC and device-local send times are carried.
        /// </summary>
        public DateTime SentAtUTC { get; set; }

        public DateTime SentAt { get; set; }

        public GpsPosition GpsPos { get; set; }
        /// <summary>
        /// The token is read together with DeviceNotificationType.
        /// </summary>
        public string NotificationToken { get; set; }
        public DeviceNotificationType DeviceNotificationType { get; set; }
    }
}
