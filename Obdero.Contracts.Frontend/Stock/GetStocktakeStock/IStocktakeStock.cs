/*
 * Exposes stocktake stock items as an enumerable of IStocktakeStockItem.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetStocktakeStock;

public interface IStocktakeStock
{
    IEnumerable<IStocktakeStockItem> StocktakeStock { get; }
}
