/*
 * Exposes a product's consolidated stock units as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetProductConsolidatedStock;

public interface IProductConsolidatedStock
{
    IEnumerable<IProductConsolidatedStockUnit> StockUnits { get; }
}
