/*
 * Exposes stock on hand for adjustment as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetStockOnHandForAdjustment;

public interface IStockOnHandForAdjustmentCollection
{
    IEnumerable<IStockOnHandForAdjustment> Stock { get; }
}
