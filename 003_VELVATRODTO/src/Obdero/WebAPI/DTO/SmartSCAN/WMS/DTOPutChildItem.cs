/*
 * Describes one child item under a put product item: serial, docket item, license plate, batch,
 * SSCC, GTIN codes, expiry and date type, reserved quantity, attribute and dangerous goods code.
 */
using System;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOPutChildItem
    {
        /// <summary>
        /// Serial defaults to "N/A" rather than null, so an unset serial still prints as text.
        /// </summary>
        public string Serial { get; set; } = "N/A";
        public int DocketItemId { get; set; }
        /// <summary>
        /// LicensePlateId is nullable while LicensePlateNumber is a string, so a child can carry a
        /// plate number with no id.
        /// </summary>
        public int? LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Batch { get; set; }
        public string Sscc { get; set; }
        public string Gtin8 { get; set; }
        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }
        public string Expiry { get; set; }
        public string DateType { get; set; }
        public string ReservedQuantityString { get; set; }
        public string Attribute { get; set; }
        public string DangerousGoodsUNCodeId { get; set; }
    }
}
