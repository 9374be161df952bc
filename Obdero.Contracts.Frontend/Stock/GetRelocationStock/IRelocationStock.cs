/*
 * Exposes relocation stock items as an enumerable of IRelocationStockItem.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetRelocationStock;

public interface IRelocationStock
{
    IEnumerable<IRelocationStockItem> RelocationStock { get; }
}
