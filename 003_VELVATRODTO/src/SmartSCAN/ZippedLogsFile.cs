namespace VELVATRO.DTO.SmartSCAN {
    using System;

    /// <summary>
    /// Same name as VELVATRO.DTO.ZippedLogsFile, but carries MobilityDeviceId instead of FleetId
    /// and DeviceId.
    /// </summary>
    public class ZippedLogsFile {
        public DateTime SentAtUtc { get; set; }
        public DateTime SentAt { get; set; }
        public string DeviceUniqueId { get; set; }
        public int MobilityDeviceId { get; set; }
        public string FileBytesString { get; set; }
        public string FileName { get; set; }
    }
}
