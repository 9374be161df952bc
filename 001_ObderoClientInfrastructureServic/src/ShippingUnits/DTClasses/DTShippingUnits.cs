/*
 * Holds the shipping units returned by a search, typed concretely for reading the response and
 * exposed as IShippingUnits.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingUnits.DTClasses
{
    internal class DTShippingUnits : IShippingUnits
    {
        public IReadOnlyCollection<DTShippingUnit> ShippingUnits { get; set; }

        /// <summary>
        /// IReadOnlyCollection&lt;T&gt; is covariant, so the concrete collection is returned as the
        /// interface type by reference, with no copy.
        /// </summary>
        IReadOnlyCollection<IShippingUnit> IShippingUnits.ShippingUnits => this.ShippingUnits;
    }
}
