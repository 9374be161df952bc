/*
 * Returns a connote search result: an error message and a list of dock locations, each with its
 * code, name and the items held there.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOConnoteSearch {
        public string errMsg { get; set; }
        public List<DTODockSearchDockLocation> itemLocnList { get; set; }
    }

    public class DTODockSearchDockLocation {
        public string locn { get; set; }
        public string LocationName { get; set; }
        public List<string> items { get; set; }
    };
}
