/*
 * Pick-put unit of measure for a workshop stock row: integer base conversion, decimal weight,
 * length, width, depth and cubic, and a ConfigSetId. Cubic is a stored value; nothing here
 * computes it from the three dimensions.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTPickPutProductUom : IPickPutProductUom
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int BaseConversion { get; set; }
    public decimal Weight { get; set; }
    public decimal Length { get; set; }
    public decimal Width { get; set; }
    public decimal Depth { get; set; }
    public decimal Cubic { get; set; }
    public int ConfigSetId { get; set; }
}
