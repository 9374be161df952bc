/*
 * Entity shipping units result, exposed as a read-only counted collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;

public interface IShippingUnits
{
    IReadOnlyCollection<IShippingUnit> ShippingUnits { get; }
}
