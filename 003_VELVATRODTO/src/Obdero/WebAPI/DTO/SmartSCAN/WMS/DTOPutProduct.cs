/*
 * Describes the product to be put away: ids, code and description, batch and serial, quantity
 * summary, storage bins, license plate and SSCC, GTIN codes, expiry, put instructions, handling
 * unit details and serial control. DTOQueryPutLicenseResponse returns it as PutProduct and reads
 * its ProductCode, LicensePlateNumber and QuantitySummary in its ToString.
 */
using VELVATRO.DTO.SmartSCAN.WMS;
using System;
using System.Collections.Generic;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOPutProduct
    {
        public int ProductId { get; set; }
        public int ProductInstanceId { get; set; }
        public string ProductDescription { get; set; }
        public string ProductCode { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// PickPutQuantityString is a decimal, not a string.
        /// </summary>
        public decimal PickPutQuantityString { get; set; }
        /// <summary>
        /// QuantitySummary here is a settable string; unlike DTOPutProductItem, nothing computes
        /// it.
        /// </summary>
        public string QuantitySummary { get; set; }
        public bool Multiple { get; set; }
        public string StorageBinFullName { get; set; }
        public string LicensePlateNumber { get; set; }
        public string PreferredStorageBinFullName { get; set; }
        public string Sscc { get; set; }
        public string Expiry { get; set; }
        public string DateType { get; set; }
        public int Index { get; set; }
        public string Gtin8 { get; set; }
        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }
        public string Attribute { get; set; }
        public string UNCode { get; set; }
        public string PutInstructions { get; set; }
        /// <summary>
        /// HandlingUnitTypeId is nullable, and HandlingUnits holds the DTOHandlingUnit choices as
        /// id and name pairs.
        /// </summary>
        public int? HandlingUnitTypeId { get; set; }
        public bool IsSerialControlled { get; set; }
        public bool Quarantined { get; set; }
        public string HandlingUnitName { get; set; }
        public bool HasChildItems { get; set; }
        public List<DTOHandlingUnit> HandlingUnits { get; set; }
        /// <summary>
        /// SerialNumberType comes from the VELVATRO.DTO.SmartSCAN.WMS namespace.
        /// </summary>
        public SerialNumberType SerialNumberType { get; set; }
    }
}
