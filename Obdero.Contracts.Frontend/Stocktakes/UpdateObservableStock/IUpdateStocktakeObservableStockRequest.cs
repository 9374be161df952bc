/*
 * Declares an interface whose one get-only member, ObservationsToUpdate, is a sequence of
 * IObservableStockToUpdate items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stocktakes.UpdateObservableStock;

public interface IUpdateStocktakeObservableStockRequest
{
    IEnumerable<IObservableStockToUpdate> ObservationsToUpdate { get; }
}
