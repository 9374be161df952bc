/*
 * Wraps the shipping units to create in one request.
 */
using Obdero.Contracts.Frontend.Entities.ShippingUnits.CreateShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.CreateShippingUnits
{
  public class DTCreateShippingUnitRequest : ICreateShippingUnitsRequest
  {
    public IReadOnlyCollection<DTCreateShippingUnit> ShippingUnits { get; set; }
    /// <summary>
    /// The explicit interface member hands out the same collection typed as IShippingUnitToCreate,
    /// so a null list stays null.
    /// </summary>
    IReadOnlyCollection<IShippingUnitToCreate> ICreateShippingUnitsRequest.ShippingUnits => ShippingUnits;
  }
}
