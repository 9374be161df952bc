/*
 * One stock line that could stand in for the stock behind a pick allocation, as returned by
 * GetSubstitutableStockAsync; it is internal and reaches callers only as ISubstitutableStock
 * inside DTSubstitutableStockCollection.
 */
using System;
using Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;
using Obdero.ErpShared.Enums.Inventory.Product;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetSubstitutableStock
{
    internal class DTSubstitutableStock : ISubstitutableStock
    {
        #region Properties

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
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        /// <summary>
        /// BaseQuantity and AllocatedBaseQuantity are whole numbers, while the Converted pair below
        /// are decimals, so converted values can hold fractions.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int AllocatedBaseQuantity { get; set; }
        public decimal ConvertedUomQuantity { get; set; }
        public decimal ConvertedAllocatedQuantity { get; set; }
        /// <summary>
        /// Quarantine is reported by two separate flags, one for the stock and one for its
        /// location; a line can carry either flag or both.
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
        /// <summary>
        /// ReceivedDate is a non-nullable DateTimeOffset, unlike the nullable DateTime used for
        /// DateRequirement above.
        /// </summary>
        public DateTimeOffset ReceivedDate { get; set; }
        /// <summary>
        /// Nullable; it holds null when the response carries no lock transaction.
        /// </summary>
        public int? LockTransactionId { get; set; }

        #endregion
    }
}
