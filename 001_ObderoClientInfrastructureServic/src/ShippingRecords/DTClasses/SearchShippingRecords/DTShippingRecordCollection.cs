/*
 * Wraps the shipping records from a search and exposes the concrete DTShippingRecord items as
 * IShippingRecord through the contract.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecords;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.SearchShippingRecords
{
    internal class DTShippingRecordCollection : IShippingRecordCollection
    {
        public IReadOnlyCollection<DTShippingRecord> ShippingRecords { get; set; }

        /// <summary>
        /// Returns the same collection reference through covariance, with no copy or null guard.
        /// </summary>
        IReadOnlyCollection<IShippingRecord> IShippingRecordCollection.ShippingRecords
        {
            get { return ShippingRecords; }
        }
    }
}
