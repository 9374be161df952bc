/*
 * Account owner of a stock-on-hand summary row, with an Id, a RecordTypeId and a display Name.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;

public class DTAccountOwner : IAccountOwner
{
    public int Id { get; set; }
    public int RecordTypeId { get; set; }
    public string Name { get; set; }
}
