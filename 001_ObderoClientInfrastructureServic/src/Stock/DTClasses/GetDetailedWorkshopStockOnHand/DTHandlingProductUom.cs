/*
 * Handling unit of measure for a workshop stock row, with its id, name and integer BaseConversion.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTHandlingProductUom : IHandlingProductUom
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BaseConversion { get; set; }
}
