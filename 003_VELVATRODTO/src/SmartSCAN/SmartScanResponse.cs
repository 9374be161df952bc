/*
 * Wraps a scan payload with its BarcodeData type; processing time defaults to 0.
 */
namespace VELVATRO.DTO.SmartSCAN {
    public class SmartScanResponse {
        public string payload { get; set; }
        public BarcodeData dataType { get; set; }
        public double ProcessingTimeInSeconds { get; set; } = 0;
    }
}
