/*
 * Holds a consignment matched to a scanned barcode, with its package ID, the allocated manifest
 * and a link flag that defaults to false.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region LOCAL_ARRIVED

    public class DTOFreightLP {
        public DTOConsignment cn { get; set; }
        public int? packageId { get; set; }
        public bool linkToCons { get; set; } = false;

        public string barcode { get; set; }

        public DTOManifest Allocated { get; set; }
    }
    #endregion
}
