/*
 * Wraps the stock lines deserialized from the allocatable-stock endpoint and exposes them through
 * the contract interface as read-only.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.GetAllocatableStockForReplenishment;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.GetAllocatableStock
{
    public class DTAllocatableStockCollection : IAllocatableStockCollection
    {
        /// <summary>
        /// Typed as the concrete stock class so that the deserializer knows what to build for each
        /// element.
        /// </summary>
        public IReadOnlyCollection<DTAllocatableStock> StockCollection { get; set; }

        /// <summary>
        /// Returns the same collection with no copy, because IReadOnlyCollection is covariant in
        /// its element type; a null collection comes back as null.
        /// </summary>
        IReadOnlyCollection<IAllocatableStock> IAllocatableStockCollection.StockCollection
        {
            get => StockCollection;
        }
    }
}
