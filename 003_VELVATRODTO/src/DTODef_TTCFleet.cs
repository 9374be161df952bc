/*
 * Fleets pairs a LastUpdated stamp with an array of TTCFleet records, each holding a fleet ID and
 * code.
 */
using System;

namespace VELVATRO.DTO {
    public class Fleets {
        public Int64 LastUpdated { get; set; }

        public TTCFleet[] FleetList { get; set; }   
    }

    public class TTCFleet {
        public Int32 FleetID { get; set; }

        public String FleetCode { get; set; }
    }
}
