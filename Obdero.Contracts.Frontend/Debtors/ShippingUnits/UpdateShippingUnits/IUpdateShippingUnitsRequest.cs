/*
 * Debtor update request carrying its units in the read-only ShippingUnitsToUpdate collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.UpdateShippingUnits;

public interface IUpdateShippingUnitsRequest
{
    IReadOnlyCollection<IShippingUnitToUpdate> ShippingUnitsToUpdate { get; }
}
