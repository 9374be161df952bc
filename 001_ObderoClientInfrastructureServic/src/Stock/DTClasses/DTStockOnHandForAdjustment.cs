/*
 * Describes one license plate of stock on hand as loaded for an adjustment. It carries everything
 * an adjustment screen needs: owner, quantities, product control flags and date requirement type,
 * the ids, names and conversions of each unit, the bin, tracking values, quarantine, weight and
 * cube, an optional lock, and consolidation. Values are stored as supplied and read through
 * IStockOnHandForAdjustment.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandForAdjustment;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStockOnHandForAdjustment : IStockOnHandForAdjustment
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }

        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public string AccountOwnerName { get; set; }

        /// <summary>
        /// Whole base-unit counts. Allocated is kept alongside the total, not subtracted from it.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int AllocatedBaseQuantity { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// Product-level rules travel with the stock, so a consumer can check batch, serial and
        /// date requirements without a separate product lookup.
        /// </summary>
        public bool ProductIsBatchControlled { get; set; }
        public bool ProductIsSerialControlled { get; set; }
        public DateRequirementType ProductDateRequirementType { get; set; }

        public int PickPutProductUomId { get; set; }
        public int HandlingProductUomId { get; set; }
        /// <summary>
        /// Optional, unlike the pick/put and handling unit ids.
        /// </summary>
        public int? HandlingUnitTypeId { get; set; }
        public int? MeasureUomId { get; set; }

        public int StorageBinId { get; set; }

        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        /// <summary>
        /// Null when no date is recorded. ProductDateRequirementType still holds a value.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public bool Quarantined { get; set; }

        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }

        public string ThirdPartyReference { get; set; }

        /// <summary>
        /// Conversions and names repeat the units referenced by id above, so both forms come back
        /// in one object.
        /// </summary>
        public int PickPutProductUomBaseConversion { get; set; }
        public string PickPutProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        public string HandlingProductUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public string MeasureUomName { get; set; }
        /// <summary>
        /// Nullable alongside the optional measure unit.
        /// </summary>
        public int? MeasureTypeId { get; set; }

        /// <summary>
        /// Null when no transaction holds a lock on this stock.
        /// </summary>
        public int? LockTransactionId { get; set; }
        public int? ConsolidationId { get; set; }
        public string ConsolidationNumber { get; set; }
    }
}
