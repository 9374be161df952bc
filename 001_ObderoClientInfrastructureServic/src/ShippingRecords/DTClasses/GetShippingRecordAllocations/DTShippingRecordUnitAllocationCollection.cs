/*
 * Wraps the unit allocations of a shipping record. The concrete DTShippingRecordUnitAllocation
 * items are exposed unchanged through the contract interface.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnitAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordAllocations
{
    internal class DTShippingRecordUnitAllocationCollection : IShippingRecordUnitAllocationCollection
    {
        public IReadOnlyCollection<DTShippingRecordUnitAllocation> UnitAllocations { get; set; }

        /// <summary>
        /// Returns the same collection reference through covariance, with no copy or filter; null
        /// passes straight through.
        /// </summary>
        IReadOnlyCollection<IShippingRecordUnitAllocation>
            IShippingRecordUnitAllocationCollection.UnitAllocations
        {
            get { return UnitAllocations; }
        }
    }
}
