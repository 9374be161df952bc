/*
 * Requests stocktake stock for one warehouse, optionally narrowed by account owner and bin ids;
 * the class is internal to its assembly.
 */
using Obdero.Contracts.Frontend.Stock.GetStocktakeStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

class DTStocktakeStockRequest : IStocktakeStockRequest
{
    public int WarehouseId { get; set; }
    public int? AccountOwnerId { get; set; }
    public IEnumerable<int> StorageBinIds { get; set; }
}
