/*
 * Minimal sender envelope: fleet, driver, device id, send times and GPS position.
 */
namespace VELVATRO.DTO {
    using System;

    public class PUDMessage {

        public PUDMessage() {

        }

        public int FleetId { get; set; }
        public int DriverId { get; set; }
        public string DeviceUniqueId { get; set; }

        /// <summary>
        /// There is no initializer, so both times stay DateTime.MinValue until assigned.
        /// </summary>
        public DateTime SentAtUTC {
            get;
            set;
        }

        public DateTime SentAt {
            get;
            set;
        }

        public GpsPosition GpsPos { get; set; }
    }
}
