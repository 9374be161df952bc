/*
 * Carries a pick docket header: its owner, status, GTIN-per-quantity and SSCC flags, instructions,
 * an error message, and query and server times in milliseconds.
 */
namespace VELVATRO.DTO.SmartSCAN.WMS {
    public class DTOPickDocket {
        public int Id { get; set; }
        public string Number { get; set; }
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public bool RequiresGtinPerQty { get; set; }
        public bool EnableSscc { get; set; }
        public DocketStatus Status { get; set; }
        public string Instructions { get; set; }
        public string ErrorMessage { get; set; }
        public double QueryTimeMilliseconds { get; set; }
        public double ServerTimeMilliseconds { get; set; }
    }
}
