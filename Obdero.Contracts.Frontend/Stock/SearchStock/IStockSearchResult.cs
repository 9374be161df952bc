/*
 * Declares an interface of four get-only sequences, each typed by an interface from this
 * namespace.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.SearchStock;

public interface IStockSearchResult
{
    IEnumerable<IConsolidation> MatchedConsolidations { get; }
    IEnumerable<IProduct> MatchedProducts { get; }
    IEnumerable<IStorageBin> MatchedStorageBins { get; }
    IEnumerable<IStock> Stock { get; }
}
