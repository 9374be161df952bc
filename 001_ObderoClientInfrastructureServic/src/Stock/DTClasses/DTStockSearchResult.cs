/*
 * Groups the four result sets of a stock search: products, consolidations, storage bins and stock
 * rows. The public properties use the concrete DT types. Each explicit interface member returns
 * that same sequence as the contract type through IEnumerable covariance, with no copy, so a null
 * property also reads as null through the interface.
 */
using Obdero.Contracts.Frontend.Stock.SearchStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockSearchResult : IStockSearchResult
{
    public IEnumerable<DTStockSearchProduct> MatchedProducts { get; set; }
    public IEnumerable<DTStockSearchConsolidation> MatchedConsolidations { get; set; }
    public IEnumerable<DTStockSearchStorageBin> MatchedStorageBins { get; set; }
    public IEnumerable<DTStockSearchStock> Stock { get; set; }

    IEnumerable<IProduct> IStockSearchResult.MatchedProducts => MatchedProducts;

    IEnumerable<IConsolidation> IStockSearchResult.MatchedConsolidations => MatchedConsolidations;

    IEnumerable<IStorageBin> IStockSearchResult.MatchedStorageBins => MatchedStorageBins;

    IEnumerable<IStock> IStockSearchResult.Stock => Stock;
}
