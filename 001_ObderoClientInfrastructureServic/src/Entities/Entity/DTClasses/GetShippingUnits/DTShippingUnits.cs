/*
 * Collection of shipping units read from the API, also exposed as IShippingUnit through the
 * explicit interface member.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetShippingUnits
{
  internal class DTShippingUnits : IShippingUnits
  {
    public IReadOnlyCollection<DTShippingUnit> ShippingUnits { get; set; }
    IReadOnlyCollection<IShippingUnit> IShippingUnits.ShippingUnits => ShippingUnits;
  }
}
