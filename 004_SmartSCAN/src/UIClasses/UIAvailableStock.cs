/*
 * Carries one stock line for display: the license plate, batch, serial and date identifiers, the
 * storage bin, the product with its three GTIN codes, and separate quarantine flags for the stock
 * and its location.
 */
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace SmartSCAN.UIClasses
{
    public class UIAvailableStock
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public string QuantitySummary { get; set; }

        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        /// <summary>
        /// Paired with the nullable DateRequirement below, which stays null when no date is set.
        /// </summary>
        public DateRequirementType DateRequirementType { get; set; }
        public DateTime? DateRequirement { get; set; }

        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ProductGtin8 { get; set; }
        public string ProductGtin13 { get; set; }
        public string ProductGtin14 { get; set; }
        public bool StockQuarantined { get; set; }
        public bool LocationQuarantined { get; set; }

    }
}
