/*
 * Pairs a GS1 AI with its value.
 */
namespace VELVATRO.DTO.SmartSCAN {
    public class DTOGS1Data {
        public string ai { get; set; }
        public string value { get; set; }
    }
}
