/*
 * One held-stock record from the pick-held-stock search, exposed to callers through
 * IPickHeldStock; it is a plain set of properties with no logic, used as the element type of
 * DTPickHeldStockCollection.
 */
using Obdero.Contracts.Frontend.PickHeldStock;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.PickHeldStock.DTClasses
{
    internal class DTPickHeldStock : IPickHeldStock
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public int WarehouseId { get; set; }
        public int Quantity { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public int HandlingProductUomId { get; set; }
        public string HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        /// <summary>
        /// The measure UOM id and its base conversion are nullable, unlike the pick/put and
        /// handling ones, so a record can come back without a measure unit.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }
        /// <summary>
        /// Kept as DateTimeOffset, so the offset travels with the time.
        /// </summary>
        public DateTimeOffset PickedDateTime { get; set; }
    }
}
