/*
 * Exposes held stock entries as an enumerable sequence of IPickHeldStock.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickHeldStock;

public interface IPickHeldStockCollection
{
    IEnumerable<IPickHeldStock> PickHeldStock { get; }
}
