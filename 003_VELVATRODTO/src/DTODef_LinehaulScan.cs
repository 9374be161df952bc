/*
 * Request and result shapes for linehaul scanning. One request scans by a numeric Identifier and
 * AllocationType with an optional Temperature, and the other scans a single Barcode with a
 * FollowOn flag. Each request carries a PUDMessageInfo, and each result pairs a Domain.ScanResult
 * with ItemsMatched, with the item result adding ItemID.
 */
namespace VELVATRO.DTO
{
    public class LinehaulScanRequestData
    {
        public PUDMessageInfo Msg { get; set; }
        public int Identifier { get; set; }
        public AllocationType Type { get; set; }
        public decimal? Temperature { get; set; }
    }

    public class LinehaulScanResult
    {
        public Domain.ScanResult Result { get; set; }
        public int ItemsMatched { get; set; }
    }

    public class LinehaulItemScanRequestData
    {
        public PUDMessageInfo Msg { get; set; }
        public string Barcode { get; set; }
        public bool FollowOn { get; set; }
    }

    public class LinehaulItemScanResult
    {
        public Domain.ScanResult Result { get; set; }
        public int ItemsMatched { get; set; }
        public int ItemID { get; set; }
    }
}
