/*
 * Exposes measured stock items as an enumerable of IMeasuredStockItem.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetMeasuredStock;

public interface IMeasuredStock
{
    IEnumerable<IMeasuredStockItem> MeasuredStock { get; }
}
