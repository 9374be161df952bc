/*
 * Models a request to link a licence to a consignment, and the reply with messages and a package
 * count.
 */
namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOLinkLicence {
        public SSMessageInfo msg;
        public int consId { get; set; }
        public string number { get; set; }

        public string licence { get; set; }

        /// <summary>
        /// For number C5, consId 3 and licence X1 this returns "CN:'C5'(3) - Licence:X1".
        /// </summary>
        public string ToString() {
            return string.Format("CN:'{0}'({1}) - Licence:{2}", number, consId, licence);
        }
    }

    public class DTOLinkLicenceResponse {
        public string errMsg { get; set; }
        public string successMsg { get; set; }
        public int packageCount { get; set; }
    }
}
