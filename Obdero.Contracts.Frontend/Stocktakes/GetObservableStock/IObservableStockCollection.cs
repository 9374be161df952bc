/*
 * Declares an interface whose single get-only member is a sequence of IObservableStock items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stocktakes.GetObservableStock;

public interface IObservableStockCollection
{
    IEnumerable<IObservableStock> ObservableStock { get; }
}
