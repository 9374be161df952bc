/*
 * Debtor shipping units result, exposed as a read-only counted collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;

public interface IShippingUnits
{
    IReadOnlyCollection<IShippingUnit> ShippingUnits { get; }
}
