/*
 * Richer sender envelope for device messages: fleet, driver and device ids and codes, send times,
 * GPS, id type, entity, platform and app version.
 */
namespace VELVATRO.DTO {
    using System;

    public class PUDMessageInfo {

        public int FleetId { get; set; }
        public string FleetCode { get; set; }

        public int DriverId { get; set; }
        public string DeviceUniqueId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceCode { get; set; }

        /// <summary>
        /// Both times are taken when the object is constructed, one in UTC and one in local time.
        /// Deserialized values then overwrite these defaults.
        /// </summary>
        public DateTime SentAtUTC {
            get;
            set;
        } = DateTime.UtcNow;

        public DateTime SentAt {
            get;
            set;
        } = DateTime.Now;

        public GpsPosition GpsPos { get; set; }
        public UniqueIdType IdType { get; set; }

        public string DriverName { get; set; }

        public int EntityID { get; set; }

        public DevicePlatform DevicePlatform { get; set; }

        public string AppVersion { get; set; }

        public enum UniqueIdType {
            IMEI, MAC, VendorId,
            /// <summary>
            /// AndroidId is an alias for VendorId, both with value 2, so the two names cannot be
            /// told apart once stored as a number.
            /// </summary>
            AndroidId = VendorId
        }
    }
}
