/*
 * Wraps the units of a shipping record and exposes the concrete DTShippingRecordUnit items through
 * the IShippingRecordUnits contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordUnits
{
    internal class DTShippingRecordUnits : IShippingRecordUnits 
    {
        public IReadOnlyCollection<DTShippingRecordUnit> ShippingRecordUnits { get; set; }

        /// <summary>
        /// An expression-bodied explicit implementation that returns the same collection through
        /// covariance; null is not replaced.
        /// </summary>
        IReadOnlyCollection<IShippingRecordUnit> IShippingRecordUnits.ShippingRecordUnits => ShippingRecordUnits;
    }
}
