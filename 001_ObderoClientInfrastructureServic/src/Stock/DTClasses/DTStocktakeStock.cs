/*
 * Wraps the stocktake rows; the interface member returns the same List as IEnumerable of
 * IStocktakeStockItem, and null when unset.
 */
using Obdero.Contracts.Frontend.Stock.GetStocktakeStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStocktakeStock : IStocktakeStock
{
    public List<DTStocktakeStockItem> StocktakeStock { get; set; }
    IEnumerable<IStocktakeStockItem> IStocktakeStock.StocktakeStock => StocktakeStock;
}
