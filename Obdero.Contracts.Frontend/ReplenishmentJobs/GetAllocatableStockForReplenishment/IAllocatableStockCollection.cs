/*
 * Exposes allocatable replenishment stock as a read-only collection with Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ReplenishmentJobs.GetAllocatableStockForReplenishment;

public interface IAllocatableStockCollection
{
    IReadOnlyCollection<IAllocatableStock> StockCollection { get; }
}
