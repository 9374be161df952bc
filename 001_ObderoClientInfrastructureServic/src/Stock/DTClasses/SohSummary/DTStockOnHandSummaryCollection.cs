/*
 * Wraps the summary rows, returning the same List through the contract as IEnumerable of
 * IStockOnHandSummary.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;

public class DTStockOnHandSummaryCollection : IStockOnHandSummaryCollection
{
    public List<DTStockOnHandSummary> Summary { get; set; }

    IEnumerable<IStockOnHandSummary> IStockOnHandSummaryCollection.Summary => Summary;
}
