/*
 * Describes a license plate that takes part in replenishment: its current base quantity, product
 * and configuration set, pick/put unit, optional measure unit, bin, owner and warehouse, its
 * threshold and target, and the count and quantity of replenishment jobs not yet confirmed.
 * Comparing these values is left to consumers, and nothing here computes a shortfall.
 */
using Obdero.Contracts.Frontend.Stock.GetReplenishmentLicensePlate;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTReplenishmentLicensePlate : IReplenishmentLicensePlate
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int BaseQuantity { get; set; }

        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public int ProductUomConfigSetId { get; set; }
        public string ProductUomConfigSetName { get; set; }
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        /// <summary>
        /// The measure unit is optional, so its id and conversion may be null.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public int? MeasureUomBaseConversion { get; set; }

        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }

        public int AccountOwnerId { get; set; }
        public string AccountOwnerName { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public int WarehouseId { get; set; }

        /// <summary>
        /// Threshold and target are both in base units, the same as BaseQuantity.
        /// </summary>
        public int ThresholdBaseQuantity { get; set; }
        public int TargetBaseQuantity { get; set; }

        /// <summary>
        /// The count and base quantity of outstanding unconfirmed jobs are stored separately and
        /// supplied together.
        /// </summary>
        public int UnconfirmedReplenishmentJobCount { get; set; }
        public int UnconfirmedReplenishmentJobBaseQuantity { get; set; }
    }
}
