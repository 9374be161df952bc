/*
 * One shipping unit to create; it has no Id, and its tare weight may be left null.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.CreateShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.CreateShippingUnits
{
  public class DTCreateShippingUnit : IShippingUnitToCreate
  {
    public string Name { get; set; }
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal? TareWeight { get; set; }
  }
}
