/*
 * Describes one shipping unit in a shipping record dataset. It holds its unit number and name,
 * weight and cubic totals, handling unit type details, an optional tare weight, a pack number
 * summary, and its allocation rows as DTShippingRecordUnitAllocationDataset items. The contract
 * sees those rows as the same collection typed as IShippingRecordUnitAllocationDataset.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordDataset
{
    internal class DTShippingRecordUnitDataset : IShippingRecordUnitDataset
    {
        public int ShippingRecordUnitId { get; set; }
        public int ShippingUnitNumber { get; set; }
        public decimal TotalWeight { get; set; }
        public decimal TotalCubic { get; set; }
        public string ShippingUnitName { get; set; }
        /// <summary>
        /// The handling unit type id is optional, while its code and description are separate
        /// strings.
        /// </summary>
        public int? HandlingUnitTypeId { get; set; }
        public string HandlingUnitTypeCode { get; set; }
        public string HandlingUnitTypeDescription { get; set; }
        /// <summary>
        /// Nullable here, whereas DTShippingRecordUnit declares TareWeight as a non-null decimal.
        /// </summary>
        public decimal? TareWeight { get; set; }
        public string PackNumberSummary { get; set; }
        public IReadOnlyCollection<DTShippingRecordUnitAllocationDataset> ShippingRecordUnitAllocations { get; set; }
        /// <summary>
        /// Returns the same reference through covariance; there is no copy and no null guard.
        /// </summary>
        IReadOnlyCollection<IShippingRecordUnitAllocationDataset>
            IShippingRecordUnitDataset.ShippingRecordUnitAllocations
        {
            get { return ShippingRecordUnitAllocations; }
        }
    }
}
