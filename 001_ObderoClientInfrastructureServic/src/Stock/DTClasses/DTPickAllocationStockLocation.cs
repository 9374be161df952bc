/*
 * Describes one stock location that is a candidate for pick allocation: license plate, bin and
 * storage type, the pick/put, handling and optional measure units with their base conversions, raw
 * and converted quantities, quarantine state, tracking values and any transaction lock. All values
 * are plain settable properties read through IPickAllocationStockLocation, and none is computed
 * here. The converted decimal quantities sit beside the integer base quantities, so consumers can
 * use either without converting again.
 */
using Obdero.Contracts.Frontend.Stock.GetPickAllocationStockLocations;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTPickAllocationStockLocation : IPickAllocationStockLocation
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int ProductId { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public int StorageTypeId { get; set; }
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public int HandlingProductUomId { get; set; }
        public string HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        /// <summary>
        /// The measure unit is optional. Its id and conversion are nullable, and the name may be
        /// absent too.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public int BaseQuantity { get; set; }
        public int AllocatedBaseQuantity { get; set; }
        /// <summary>
        /// Supplied already converted. Nothing here recomputes them from BaseQuantity or the
        /// conversions, so they rely on whoever fills the object.
        /// </summary>
        public decimal ConvertedUomQuantity { get; set; }
        public decimal ConvertedAllocatedQuantity { get; set; }
        /// <summary>
        /// Stock and location quarantine are tracked as two separate flags, and either one can be
        /// set on its own.
        /// </summary>
        public bool StockQuarantined { get; set; }
        public bool LocationQuarantined { get; set; }
        public string HandlingUnitTypeName { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType DateRequirementType { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        public string WharfContainerNumber { get; set; }
        /// <summary>
        /// Uses DateTimeOffset, so the offset of the received time is kept.
        /// </summary>
        public DateTimeOffset ReceivedDate { get; set; }
        /// <summary>
        /// Null when no transaction holds a lock on this stock.
        /// </summary>
        public int? LockTransactionId { get; set; }
    }
}
