/*
 * Describes one row of stock from a stock lookup: license plate, owner, product, pick/put and base
 * quantities, unit names and conversions, bin, tracking values, a barcode and an optional
 * consolidation. Every value is stored as supplied and read through IStock, and this class
 * converts nothing.
 */
using Obdero.Contracts.Frontend.Stock.GetStock;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStock : IStock
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }

        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public string AccountOwnerName { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }

        /// <summary>
        /// Decimal, unlike the whole-number base quantities, so it can hold fractional pick/put
        /// units. It is not computed from BaseQuantity here.
        /// </summary>
        public decimal PickPutQuantity { get; set; }
        public int BaseQuantity { get; set; }
        public int AllocatedQuantity { get; set; }

        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }

        public string HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }

        /// <summary>
        /// ProductUomName and HandlingUomName are separate setters from the pick/put and handling
        /// names above, and this class does not sync them.
        /// </summary>
        public string ProductUomName { get; set; }
        public string HandlingUomName { get; set; }

        public string MeasureUomName { get; set; }
        /// <summary>
        /// Nullable, since a measure unit is optional.
        /// </summary>
        public int? MeasureUomBaseConversion { get; set; }

        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }

        public string Batch { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// Null when there is no date requirement. DateRequirementType still defaults to the enum's
        /// zero value.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType DateRequirementType { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        public string Gtin14 { get; set; }
        /// <summary>
        /// Null when the stock is not part of a consolidation.
        /// </summary>
        public int? ConsolidationId { get; set; }
    }
}
