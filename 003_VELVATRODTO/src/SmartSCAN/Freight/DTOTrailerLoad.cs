/*
 * Models a trailer load with its fleet, route, date, load name, and one or two trailers with their
 * set points.
 */
using System;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOTrailerLoad {

        #region helper functions/properties

        /// <summary>
        /// A public field that defaults to TrailerLoad, the enum's zero member.
        /// </summary>
        public DTOTrailerLoadType.LoadType LoadType;

        #endregion
        public int id { get; set; }
        public string number { get; set; }
        public string fleetCode { get; set; }
        public int fleetId { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        [Obsolete("Use Trailer1 and Trailer2 instead")]
        public string trailers { get; set; }
        public string trailerLoadDate { get; set; }
        public TrailerLoadScanType trailerLoadType { get; set; }
        public string LoadName { get; set; }
        public string Trailer1 { get; set; }
        public string Trailer2 { get; set; }
        public string Trailer1SetPoint { get; set; }
        public string Trailer2SetPoint { get; set; }
        public ManifestScanType type { get; set; } = ManifestScanType.TrailerLoad;

        /// <summary>
        /// Copies only id, number, fleetCode, from, to, trailers, trailerLoadDate and
        /// trailerLoadType. fleetId, LoadName, both trailers, the set points and LoadType take
        /// their defaults in the copy, and type goes back to TrailerLoad.
        /// </summary>
        public DTOTrailerLoad Copy() => new DTOTrailerLoad() {
            id = id,
            number = number,
            fleetCode = fleetCode,
            from = from,
            to = to,
            trailers = trailers,
            trailerLoadDate = trailerLoadDate,
            trailerLoadType = trailerLoadType
        };

    }
}
