/*
 * Lists a branch's dock locations, each with an ID, a code and a name, plus a LastUpdatedUTC stamp
 * held as a long.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTODockLocation {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
    }

    public class DTOBranchDockLocations {
        public int BranchID { get; set; }
        public long LastUpdatedUTC { get; set; }
        public List<DTODockLocation> Locations { get; set; }
    }
}
