/*
 * Carries one empty fleet unit: its ID, code and type.
 */
using Newtonsoft.Json;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOEmptyFleet {
        public int fleetId { get; set; }
        public string code { get; set; }
        public string type { get; set; }
    }
}
