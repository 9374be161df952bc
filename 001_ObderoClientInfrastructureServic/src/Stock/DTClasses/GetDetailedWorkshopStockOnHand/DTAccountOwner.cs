/*
 * Account owner of a workshop stock row, carrying an Id, a RecordTypeId and a display Name.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTAccountOwner : IAccountOwner
{
    public int Id { get; set; }
    public int RecordTypeId { get; set; }
    public string Name { get; set; }
}
