/*
 * Exposes substitutable stock as a read-only collection, so Count is available.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;

public interface ISubstitutableStockCollection
{
    IReadOnlyCollection<ISubstitutableStock> SubstitutableStock { get; }
}
