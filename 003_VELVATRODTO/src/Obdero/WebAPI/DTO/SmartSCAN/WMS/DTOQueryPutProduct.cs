/*
 * Asks for a product to put by docket and license, with SSCC, serial, GTIN, handling unit type and
 * the SmartSCAN message info.
 */
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOQueryPutProduct
    {
        public string DocketNumber { get; set; }
        public int DocketId { get; set; }
        public string License { get; set; }
        public bool IsSscc { get; set; }
        public string Sscc { get; set; }
        public string Serial { get; set; }
        public string Gtin { get; set; }
        public SSMessageInfo Message { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        /// <summary>
        /// Prints only docket number, license, IsSscc and SSCC, for example "Dkt#:D1 - Licence:L1 -
        /// IsSSCC:True - SSCC:S1"; serial, GTIN, DocketId and the handling unit type are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Dkt#:{0} - Licence:{1} - IsSSCC:{2} - SSCC:{3}", DocketNumber, License, IsSscc, Sscc);
        }
    }
}
