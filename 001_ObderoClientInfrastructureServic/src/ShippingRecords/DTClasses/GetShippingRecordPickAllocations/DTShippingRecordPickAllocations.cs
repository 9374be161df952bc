/*
 * Wraps the pick allocations of a shipping record. The concrete items are exposed through the
 * IShippingRecordPickAllocations contract as the same collection.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordPickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordPickAllocations
{
    internal class DTShippingRecordPickAllocations : IShippingRecordPickAllocations
    {
        public IReadOnlyCollection<DTShippingRecordPickAllocation> PickAllocations { get; set; }

        /// <summary>
        /// Returns this.PickAllocations through covariance, with no copy; a null property stays
        /// null.
        /// </summary>
        IReadOnlyCollection<IShippingRecordPickAllocation>
            IShippingRecordPickAllocations.PickAllocations
        {
            get { return this.PickAllocations; }
        }
    }
}
