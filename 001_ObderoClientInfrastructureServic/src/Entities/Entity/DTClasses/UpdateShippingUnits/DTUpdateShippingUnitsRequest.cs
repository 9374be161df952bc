/*
 * Update request listing the shipping units to change; the explicit interface member returns the
 * same collection as IShippingUnitToUpdate.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.UpdateShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateShippingUnits
{
  public class DTUpdateShippingUnitsRequest : IUpdateShippingUnitsRequest
  {
    public IReadOnlyCollection<DTUpdateShippingUnit> ShippingUnitsToUpdate { get; set; }
    IReadOnlyCollection<IShippingUnitToUpdate> IUpdateShippingUnitsRequest.ShippingUnitsToUpdate => ShippingUnitsToUpdate;
  }
}
