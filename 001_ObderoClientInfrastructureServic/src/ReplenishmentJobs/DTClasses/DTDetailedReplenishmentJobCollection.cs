/*
 * Wraps the list of detailed jobs that the search call deserializes, and exposes it through the
 * contract interface as a read-only collection.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.SearchReplenishmentJobs;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses
{
    public class DTDetailedReplenishmentJobCollection : IDetailedReplenishmentJobCollection
    {
        /// <summary>
        /// A concrete, settable List, so the JSON deserializer has a type it can build and fill.
        /// </summary>
        public List<DTDetailedReplenishmentJob> ReplenishmentJobs { get; set; }


        /// <summary>
        /// The explicit interface member returns the same list; since List implements
        /// IReadOnlyCollection and that interface is covariant, no copy is made, and a null list
        /// comes back as null.
        /// </summary>
        IReadOnlyCollection<IDetailedReplenishmentJob> IDetailedReplenishmentJobCollection.ReplenishmentJobs
        {
            get => ReplenishmentJobs;
        }
    }
}
