/*
 * Exposes pick allocation stock locations as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetPickAllocationStockLocations;

public interface IPickAllocationStockLocations
{
    IEnumerable<IPickAllocationStockLocation> StockLocations { get; }
}
