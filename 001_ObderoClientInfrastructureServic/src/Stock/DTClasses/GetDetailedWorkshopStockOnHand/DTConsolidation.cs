/*
 * Identifies a consolidation on a workshop stock row by its Id and Number text.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTConsolidation : IConsolidation
{
    public int Id { get; set; }
    public string Number { get; set; }
}
