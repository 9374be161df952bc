/*
 * Declares an interface whose only member is a get-only sequence of IStockToRelocate items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.RelocateStock;

public interface IRelocateStockRequest
{
    IEnumerable<IStockToRelocate> StockToRelocate { get; }
}
