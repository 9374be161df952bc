/*
 * Models a scan that sends one consignment item to a destination barcode. The reply names the dock
 * location, the matching manifests and trailer loads, and holds a nested connote query reply.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.Freight {

    #region DEST_PLUS

    public class DTODestinationScan {

        public SSMessageInfo msg;

        public int consId { get; set; }
        public int? packageId { get; set; }
        public string number { get; set; }
        public int item { get; set; }
        public string destBarcode { get; set; }

        public bool TranshipApprovalGranted { get; set; }

        /// <summary>
        /// For number C100, item 2, consId 55 and destBarcode D9 this returns "CN:C100#2 - Cid:55 -
        /// Dest:[D9]".
        /// </summary>
        public string ToString() {
            return string.Format("CN:{0}#{1} - Cid:{2} - Dest:[{3}]", number, item, consId, destBarcode);
        }
    }

    public class DTODestinationScanResponse {
        public string errMsg { get; set; }
        public string dockLocation { get; set; }
        public string DockLocationName { get; set; }
        public List<DTOManifest> loads { get; set; }
        public List<DTOTrailerLoad> TrailerLoadsList { get; set; }
        public string successMsg { get; set; }

        public bool RequiresTranshipApproval { get; set; }

        public double queryTimeMillis { get; set; }

        /// <summary>
        /// Clear empties the list objects themselves before the references are dropped, so any
        /// other holder of the same list also sees it empty. QueryConnoteResponse is left set.
        /// </summary>
        public void Dispose() {
            if (loads != null) {
                loads.Clear();
                loads = null;
            }
            if (TrailerLoadsList != null) {
                TrailerLoadsList.Clear();
                TrailerLoadsList = null;
            }
        }

        public DTOQueryConnoteResponse QueryConnoteResponse { get; set; }
    }
    #endregion
}
