/*
 * Measure unit of a workshop stock row; its integer value is named BaseFactor, not BaseConversion
 * as on the other units.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTMeasureUom : IMeasureUom
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BaseFactor { get; set; }
}
