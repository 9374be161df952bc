/*
 * Shipping record unit dataset holding its unit allocations as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;

public interface IShippingRecordUnitDataset
{
    IReadOnlyCollection<IShippingRecordUnitAllocationDataset> ShippingRecordUnitAllocations { get; }
}
