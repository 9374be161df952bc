/*
 * Warehouse of a stock-on-hand summary row, with its Id and Name.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;

public class DTWarehouse : IWarehouse
{
    public int Id { get; set; }
    public string Name { get; set; }
}
