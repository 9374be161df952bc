/*
 * One shipping unit to update, matched by Id; its tare weight may be null, unlike in the read
 * model.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.UpdateShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateShippingUnits
{
  public class DTUpdateShippingUnit : IShippingUnitToUpdate
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal MaxWeight { get; set; }
    public decimal MaxCubic { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal? TareWeight { get; set; }
  }
}
