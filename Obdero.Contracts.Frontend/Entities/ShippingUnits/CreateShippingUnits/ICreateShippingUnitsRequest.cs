/*
 * Entity request carrying the shipping units to create in a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.CreateShippingUnits;

public interface ICreateShippingUnitsRequest
{
    IReadOnlyCollection<IShippingUnitToCreate> ShippingUnits { get; }
}
