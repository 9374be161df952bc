/*
 * Carries one device timing record: round-trip and endpoint seconds, plus a reference, employee,
 * branch and unique ID.
 */
namespace VELVATRO.DTO.ObderoDriver {
    public class DTDevicePerformanceLog {
        public double RequestResponseSeconds { get; set; }
        public double EndPointProcessingSeconds { get; set; }
        public string Reference { get; set; }
        public string EmployeeName { get; set; }
        public string BranchName { get; set; }
        public string UniqueID { get; set; }
    }
}
