/*
 * Timing record for one request: round-trip and endpoint seconds, with a reference, employee,
 * branch and unique id.
 */
namespace VELVATRO.DTO.SmartSCAN {
    using Newtonsoft.Json;

    public class DTDevicePerformanceLog {
        public double RequestResponseSeconds { get; set; }
        public double EndPointProcessingSeconds { get; set; }
        public string Reference { get; set; }
        public string EmployeeName { get; set; }
        public string BranchName { get; set; }
        public string UniqueID { get; set; }
    }
}
