/*
 * Exposes stock on hand summary rows as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

public interface IStockOnHandSummaryCollection
{
    IEnumerable<IStockOnHandSummary> Summary { get; }
}
