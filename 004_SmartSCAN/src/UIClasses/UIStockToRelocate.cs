using System.Collections.Generic;

namespace SmartSCAN.UIClasses
{
    /// <summary>
    /// This class stores information about a Stock Relocation Line to support applicable mobile processes.
    /// This cannot be named "UIRelocationStock" because this name is already in use by Stock Relocation
    /// screens.
    /// </summary>
    public class UIStockToRelocate
    {
        /// <summary>
        /// The name candidate / scanned code used to create the Stock Relocation Line.
        /// </summary>
        public string Barcode { get; set; }
        public int? ConsolidationId { get; set; }
        /// <summary>
        /// The target license plates of the Stock Relocation Line. This is a List because
        /// it may be applicable for the relocation process to create multiple License Plates
        /// until the remaining quantity is exhausted. If not, it may be applicable for an
        /// existing License Plate to added to in the Identify Target process.
        /// </summary>
        public List<int> LicensePlateIds { get; set; }
        /// <summary>
        /// Total quantity expressed in base units; the pick/put and measure conversions below scale
        /// it to display units.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int PickPutProductUomId { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public string PickPutProductUomName { get; set; }
        public int? MeasureUomId { get; set; }
        /// <summary>
        /// Measure unit fields are nullable together, so a line may carry no measure unit at all.
        /// </summary>
        public int? MeasureUomBaseConversion { get; set; }
        public string MeasureUomName { get; set; }
        public string QuantitySummary { get; set; }
        public string OriginalStorageBinFullName { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ProductAttribute { get; set; }
        public string ProductGtin8 { get; set; }
        public string ProductGtin13 { get; set; }
        public string ProductGtin14 { get; set; }
        public string ProductDangerousGoodsUNCode { get; set; }
        public string AccountOwnerName { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        /// <summary>
        /// Stock and location quarantine are tracked separately because either one alone can apply
        /// to a line.
        /// </summary>
        public bool StockQuarantined { get; set; }
        public bool LocationQuarantined { get; set; }

        /// <summary>
        /// A parameterless constructor is kept so the class can be built with object initialisers
        /// and by serializers.
        /// </summary>
        public UIStockToRelocate()
            : base()
        {
        }
    }
}
