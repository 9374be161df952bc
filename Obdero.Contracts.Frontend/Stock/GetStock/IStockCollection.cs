/*
 * Exposes stock entries as an enumerable sequence of IStock items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetStock;

public interface IStockCollection
{
    IEnumerable<IStock> Stock { get; }
}
