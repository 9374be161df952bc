/*
 * Holds a scanned bin's stock as display strings. Product groups hold child stock lines, and each
 * line carries its plate, allocation text, identifiers, GTINs and date requirement already
 * formatted.
 */
using System.Collections.Generic;

namespace SmartSCAN.UIClasses
{
    public class UIScannedStorageBinStock
    {
        public string LicensePlateNumber { get; set; }

        public string AllocatedQuantityString { get; set; }

        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }

        public string Gtin8 { get; set; }
        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }

        /// <summary>
        /// Held as text here, unlike the enum used in UIAvailableStock, so no further formatting is
        /// needed for display.
        /// </summary>
        public string DateRequirementType { get; set; }
        public string DateRequirement { get; set; }
    }

    public class UIScannedStorageBinStockProductGroup
    {
        // These two values are auto populated within the .Net backend. No need to set.
        public string ProductDescription { get; set; }
        public string QuantitySummary { get; set; }

        /// <summary>
        /// Each child line belongs to the product described by this group.
        /// </summary>
        public List<UIScannedStorageBinStock> ChildItems { get; set; }
    }
}
