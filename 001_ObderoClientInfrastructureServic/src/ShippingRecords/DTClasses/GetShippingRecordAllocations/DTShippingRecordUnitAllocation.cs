/*
 * Links one shipping record unit to a docket and a pick allocation and records the allocated
 * quantity, behind the IShippingRecordUnitAllocation contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnitAllocations;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordAllocations
{
    internal class DTShippingRecordUnitAllocation : IShippingRecordUnitAllocation
    {
        public int ShippingRecordUnitAllocationId { get; set; }
        public int ShippingRecordUnitId { get; set; }
        public int DocketId { get; set; }
        public int PickAllocationId { get; set; }
        /// <summary>
        /// A plain int with no range check here.
        /// </summary>
        public int BaseQuantity { get; set; }
    }
}
