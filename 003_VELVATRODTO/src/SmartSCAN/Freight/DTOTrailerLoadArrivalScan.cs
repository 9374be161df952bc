/*
 * Models a trailer load arrival scan, and its reply with the location, the consignment and the
 * barcoded item ID.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOTrailerLoadArrivalScan {
        public string freightLP { get; set; }
        public string dockLP { get; set; }
        public string trailerLoadNo { get; set; }
        public int trailerLoadID { get; set; }
        public SSMessageInfo msg { get; set; }

        public override string ToString() {
            // Uses concatenation, so any null part prints as empty. Load T2 with F1 and D3 gives
            // "Load#: T2 - FreightLP: F1 - DockLP: D3".
            return "Load#: " + trailerLoadNo + " - FreightLP: " + freightLP + " - DockLP: " + dockLP;
        }
    }

    public class DTOTrailerLoadArrivedResponse {
        public string errMsg { get; set; }
        public string location { get; set; }
        public DTOConsignment consignment { get; set; }
        public int barcodedItemId { get; set; }
    }


}
