/*
 * Exposes detailed stock on hand rows as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

public interface IDetailedStockOnHandCollection
{
    IEnumerable<IDetailedStockOnHand> DetailedStockOnHand { get; }
}
