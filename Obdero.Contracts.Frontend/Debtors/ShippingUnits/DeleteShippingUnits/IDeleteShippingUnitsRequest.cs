/*
 * Debtor request that names the shipping units to delete by integer id only.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.DeleteShippingUnits;

public interface IDeleteShippingUnitsRequest
{
    IReadOnlyCollection<int> ShippingUnitIds { get; }
}
