/*
 * Models a scan of a freight barcode against a runsheet for a fleet, with a scan action. The reply
 * echoes the runsheet ID and number and returns the consignment, messages and flags.
 */
using System;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region DEL_RUNSHEET

    public class DTORunsheetItemScan {
        public int fleetId { get; set; }
        public string fleetCode { get; set; }
        public int runsheetId { get; set; }
        public string runsheetNo { get; set; }
        public string freightLP { get; set; }
        public ScanAction action { get; set; }
        public SSMessageInfo msg { get; set; }

        /// <summary>
        /// For runsheet R1, fleet T4 and barcode F9 this gives "Runsheet#:R1 - Fleet:T4 -
        /// FreightLP:F9 - Action:&lt;action&gt;".
        /// </summary>
        public override string ToString() {
            return string.Format("Runsheet#:{0} - Fleet:{1} - FreightLP:{2} - Action:{3}",
                runsheetNo, fleetCode, freightLP, action.ToString());
        }
    }

    public class DTORunsheetItemScanResponse {
        public string errMsg { get; set; }
        public int runsheetId { get; set; }
        public string runsheetNo { get; set; }
        public string SuccessMsg { get; set; }
        public DTOConsignment consignment { get; set; }
        public bool linkToCons { get; set; } = false;
        public bool IsLpn { get; set; } = false;
    }
    #endregion
}
