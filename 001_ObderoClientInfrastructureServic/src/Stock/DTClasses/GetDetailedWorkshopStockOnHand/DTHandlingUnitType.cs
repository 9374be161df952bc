/*
 * Handling unit type with id, name and code; Cubic and Weight are nullable, so either may be
 * absent.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTHandlingUnitType : IHandlingUnitType
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public decimal? Cubic { get; set; }
    public decimal? Weight { get; set; }
}
