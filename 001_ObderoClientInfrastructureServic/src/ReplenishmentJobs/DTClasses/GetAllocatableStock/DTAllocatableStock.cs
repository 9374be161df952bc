/*
 * One stock line that could be allocated to a replenishment job, as returned by the
 * allocatable-stock endpoint. It identifies the license plate, product and storage bin. It gives
 * the pick/put and handling units of measure, with an optional measure unit, as id, name and base
 * conversion. Quantities appear both as integer base amounts and as decimal converted amounts. It
 * also carries quarantine flags, batch, serial, date requirement, SSCC and receipt details.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.GetAllocatableStockForReplenishment;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.GetAllocatableStock
{
    public class DTAllocatableStock : IAllocatableStock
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
        /// The measure unit fields are nullable, unlike the pick/put and handling units, so a line
        /// with no measure unit deserializes with null id and conversion.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public int BaseQuantity { get; set; }
        public int AllocatedBaseQuantity { get; set; }
        /// <summary>
        /// The converted quantities are decimal while the base quantities are int, so a converted
        /// figure can hold a fraction.
        /// </summary>
        public decimal ConvertedUomQuantity { get; set; }
        public decimal ConvertedAllocatedQuantity { get; set; }
        public bool StockQuarantined { get; set; }
        public bool LocationQuarantined { get; set; }
        public string HandlingUnitTypeName { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// The date requirement is nullable, but its type is a plain enum, so that type always has
        /// a value even when no date is present.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType DateRequirementType { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        public DateTimeOffset ReceivedDate { get; set; }
        /// <summary>
        /// Nullable, so a missing value in the payload stays null.
        /// </summary>
        public int? HeldForStocktakeId { get; set; }
    }
}
