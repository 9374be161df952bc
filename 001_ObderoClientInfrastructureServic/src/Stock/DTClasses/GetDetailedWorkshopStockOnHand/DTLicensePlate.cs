/*
 * Licence plate of a workshop stock row: its id, number text, and flags for quarantine and
 * replenishment.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTLicensePlate : ILicensePlate
{
    public int Id { get; set; }
    public string Number { get; set; }
    public bool Quarantined { get; set; }
    public bool IsReplenishment { get; set; }
}
