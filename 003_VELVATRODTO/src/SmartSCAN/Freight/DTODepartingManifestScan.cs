/*
 * Models a consignment barcode scan against a departing linehaul manifest, with the sender's
 * message info and loading kind. Also models the reply, which carries the consignment, error and
 * success messages, a link flag and processing time.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region DEP_LINEHAUL

    public class DTODepartingManifestScan {

        public SSMessageInfo msg;

        public int manifestId { get; set; }
        public string manifestNo { get; set; }
        public LoadingType loading { get; set; }
        public string cnBarcode { get; set; }

        public bool TranshipApprovalGranted { get; set; }


        /// <summary>
        /// Builds a log line: for manifestNo M7, id 12 and barcode B1 it gives "Mn:M7[12] -
        /// LoadType:&lt;loading&gt; - Barcode:B1".
        /// </summary>
        public override string ToString() {
            return string.Format("Mn:{0}[{1}] - LoadType:{2} - Barcode:{3}",
                manifestNo, manifestId, loading.ToString(), cnBarcode);
        }

    };

    public class DTODepartingManifestResponse {
        public double ProcessingTimeInSeconds { get; set; }
        public DTOConsignment cn { get; set; }
        public string errMsg { get; set; }
        public string SuccessMsg { get; set; }
        public bool linkToCons { get; set; } = false;
        public bool RequiresTranshipApproval { get; set; }

        public void Dispose() {
            cn = null;
        }
    }
    #endregion
}
