/*
 * Holds the shipping units returned for a debtor.
 */
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

internal class DTShippingUnits : IShippingUnits
{
    public IReadOnlyCollection<DTShippingUnit> ShippingUnits { get; set; } = null!;
    /// <summary>
    /// The explicit member returns the same concrete collection as
    /// IReadOnlyCollection&lt;IShippingUnit&gt;. This works because that interface is covariant in
    /// its element type.
    /// </summary>
    IReadOnlyCollection<IShippingUnit> IShippingUnits.ShippingUnits => ShippingUnits;
}
