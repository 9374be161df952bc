/*
 * Request object that carries the ids of shipping record unit allocations to delete, typed to the
 * IDeleteShippingRecordUnitAllocationsRequest contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.DeleteShippingRecordUnitAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.DeleteShippingRecordUnitAllocations
{
    internal class DTDeleteShippingRecordUnitAllocationsRequest :
        IDeleteShippingRecordUnitAllocationsRequest
    {
        /// <summary>
        /// A settable read-only collection; this class does no check for null, empty or duplicate
        /// ids.
        /// </summary>
        public IReadOnlyCollection<int> AllocationIds { get; set; }
    }
}
