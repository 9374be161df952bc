/*
 * Exposes shipping record unit allocations as a read-only collection named UnitAllocations.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnitAllocations;

public interface IShippingRecordUnitAllocationCollection
{
    IReadOnlyCollection<IShippingRecordUnitAllocation> UnitAllocations { get; }
}
