/*
 * Request listing the ids of shipping units to delete; the explicit interface member returns the
 * same collection.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.DeleteShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.DeleteShippingUnits
{
  public class DTDeleteShippingUnitsRequest : IDeleteShippingUnitsRequest
  {
    public IReadOnlyCollection<int> ShippingUnitIds { get; set; }
    IReadOnlyCollection<int> IDeleteShippingUnitsRequest.ShippingUnitIds => ShippingUnitIds;
  }
}
