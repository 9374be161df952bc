/*
 * Carries one barcoded package of a consignment. Its nullable IDs and scan flags let a value stay
 * unset, distinct from zero or false.
 */
namespace VELVATRO.DTO.ObderoDriver {
    public class DTConsignmentBarcodedPackages {
        public int? BarcodedPackageID { get; set; }

        public int ConsignmentID { get; set; }

        public int? ConsignmentDetailID { get; set; }

        public string PalletNumber { get; set; }

        public string Barcode { get; set; }

        public int? AddedFromSplitID { get; set; }

        public bool? HasBeenScannedOnPickup { get; set; }

        public bool? HasBeenScannedOnDelivery { get; set; }
    }
}
