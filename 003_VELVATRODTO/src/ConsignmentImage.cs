/*
 * Bundles an image sent for a consignment together with the device and fleet that sent it, when it
 * was sent, the GPS position and the image size.
 */
using System;

namespace VELVATRO.DTO
{
    public class ConsignmentImage
    {
        public int ConsignmentID { get; set; }
        public DateTime SentAtUtc { get; set; }
        /// <summary>
        /// SentAtUtc and SentAt are separate values, so they are set independently rather than one
        /// being derived from the other.
        /// </summary>
        public DateTime SentAt { get; set; }
        public GpsPosition Position { get; set; }
        public string FleetCode { get; set; }
        public string DeviceUniqueId { get; set; }
        public int DeviceId { get; set; }
        public string Image { get; set; }
        public int ImageHeight { get; set; }
        public int ImageWidth { get; set; }
        /// <summary>
        /// IdType uses the enum nested in PUDMessageInfo.
        /// </summary>
        public PUDMessageInfo.UniqueIdType IdType { get; set; }
    }
}
