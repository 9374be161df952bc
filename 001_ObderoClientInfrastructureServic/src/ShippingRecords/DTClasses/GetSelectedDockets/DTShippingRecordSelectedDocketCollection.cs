/*
 * Wraps the selected dockets of a shipping record. The public property keeps the concrete element
 * type, while the contract sees the same collection typed as IShippingRecordSelectedDocket.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetSelectedDockets;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetSelectedDockets
{
    internal class DTShippingRecordSelectedDocketCollection : IShippingRecordSelectedDocketCollection
    {
        public IReadOnlyCollection<DTShippingRecordSelectedDocket> SelectedDockets { get; set; }
        /// <summary>
        /// The explicit implementation returns the same reference through
        /// IReadOnlyCollection&lt;T&gt; covariance; no copy is made, and a null property gives
        /// null.
        /// </summary>
        IReadOnlyCollection<IShippingRecordSelectedDocket>
            IShippingRecordSelectedDocketCollection.SelectedDockets
        {
            get => SelectedDockets;
        }
    }
}
