/*
 * Models a local arrival scan that names a fleet unit and two scanned barcodes. The reply gives
 * the location, the consignment and the barcoded item ID.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region LOCAL_ARRIVED

    public class DTOLocalArrivedScan {
        public int fleetId { get; set; }
        public string unitNumber { get; set; }
        public string freightLP { get; set; }
        public string destLP { get; set; }
        public SSMessageInfo msg { get; set; }

        /// <summary>
        /// For unit 12, freightLP F1 and destLP D1 this gives "Unit#:12 - FreightLP:F1 -
        /// DestLP:D1"; any null part prints as empty.
        /// </summary>
        public override string ToString() {
            return string.Format("Unit#:{0} - FreightLP:{1} - DestLP:{2}", unitNumber, freightLP, destLP);
        }
    }

    public class DTOLocalArrivedResponse {
        public string errMsg { get; set; }
        public string location { get; set; }
        public DTOConsignment consignment { get; set; }
        public int barcodedItemId { get; set; }

        public void Dispose() {
            consignment = null;
        }
    }
    #endregion
}
