/*
 * Models a manifest arrival scan that pairs a freight barcode with a dock barcode. The reply gives
 * the location, the consignment and the barcoded item ID.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region MANIFEST_ARRIVED

    public class DTOManifestArrivalScan {
        public string freightLP { get; set; }
        public string dockLP { get; set; }
        public string manifestNumber { get; set; }
        public int manifestId { get; set; }
        public SSMessageInfo msg { get; set; }

        /// <summary>
        /// For manifest M2 with freightLP F1 and dockLP D4 this gives "Manifest#:M2 - FreightLP:F1
        /// - DockLP:D4".
        /// </summary>
        public override string ToString() {
            return string.Format("Manifest#:{0} - FreightLP:{1} - DockLP:{2}", manifestNumber, freightLP, dockLP);
        }
    }

    public class DTOManifestArrivedResponse {
        public string errMsg { get; set; }
        public string location { get; set; }
        public DTOConsignment consignment { get; set; }
        public int barcodedItemId { get; set; }
    }
    #endregion
}
