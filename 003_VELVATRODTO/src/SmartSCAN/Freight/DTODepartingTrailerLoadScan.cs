/*
 * Models a consignment barcode scan against a departing local trailer load, and its reply. The
 * pair mirrors the linehaul manifest scan but keys on a load ID and number, and the reply has no
 * timing field.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    #region DepartingLocal

    public class DTODepartingTrailerLoadScan {
        public SSMessageInfo msg;
        public int loadID { get; set; }
        public string loadNo { get; set; }
        public LoadingType loading { get; set; }
        public string cnBarcode { get; set; }

        public bool TranshipApprovalGranted { get; set; }

        /// <summary>
        /// For loadNo L3 and loadID 9 this gives "TL:L3[9] - LoadType:&lt;loading&gt; -
        /// Barcode:&lt;cnBarcode&gt;".
        /// </summary>
        public override string ToString() {
            return string.Format("TL:{0}[{1}] - LoadType:{2} - Barcode:{3}",
                loadNo, loadID, loading.ToString(), cnBarcode);
        }
    }

    public class DTODepartingTrailerLoadResponse {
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
