/*
 * Exposes shipping unit search results as a read-only collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;

public interface IShippingUnits
{
    IReadOnlyCollection<IShippingUnit> ShippingUnits { get; }
}
