/*
 * Names a warehouse by Id and Name for detailed stock on hand.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTWarehouse : IWarehouse
{
    public int Id { get; set; }
    public string Name { get; set; }
}
