/*
 * Request holding the shipping units to create; the concrete DTCreateShippingUnit collection is
 * exposed, as the same instance, through the covariant IShippingUnitToCreate collection.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.CreateShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.CreateShippingUnits
{
    public class DTCreateShippingUnitRequest : ICreateShippingUnitsRequest
    {
        public IReadOnlyCollection<DTCreateShippingUnit> ShippingUnits { get; set; } = null!;

        IReadOnlyCollection<IShippingUnitToCreate> ICreateShippingUnitsRequest.ShippingUnits => ShippingUnits;
    }
}
