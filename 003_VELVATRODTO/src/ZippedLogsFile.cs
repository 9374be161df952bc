namespace VELVATRO.DTO {
    using System;

    /// <summary>
    /// Shares its name with VELVATRO.DTO.SmartSCAN.ZippedLogsFile, so qualify it where both
    /// namespaces are imported.
    /// </summary>
    public class ZippedLogsFile {
        public DateTime SentAtUtc { get; set; }
        public DateTime SentAt { get; set; }
        public string DeviceUniqueId { get; set; }
        public string FileBytesString { get; set; }
        public string FileName { get; set; }
        public int FleetId { get; set; }
        public int DeviceId { get; set; }
    }
}
