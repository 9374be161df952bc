/*
 * Base unit of measure of a workshop stock product, with its id, name and decimal Price.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTBaseProductUom : IBaseProductUom
{
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
}
