/*
 * Exposes a shipping record's pick allocations as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordPickAllocations;

public interface IShippingRecordPickAllocations
{
    IReadOnlyCollection<IShippingRecordPickAllocation> PickAllocations { get; }
}
