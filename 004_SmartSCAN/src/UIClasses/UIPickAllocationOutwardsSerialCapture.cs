/*
 * Bundles the identifiers and product details needed to capture a serial number against one or
 * more pick allocations on a docket.
 */
namespace SmartSCAN.UIClasses
{
    public class UIPickAllocationOutwardsSerialCapture
    {
        public int AllocationFromId { get; set; }

        /// <summary>
        /// Several allocation IDs can share a single capture.
        /// </summary>
        public int[] PickAllocationIds { get; set; }

        public int DocketId { get; set; }

        public int EntityId { get; set; }

        public string LicensePlateNumber { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public string Serial { get; set; }
    }
}
