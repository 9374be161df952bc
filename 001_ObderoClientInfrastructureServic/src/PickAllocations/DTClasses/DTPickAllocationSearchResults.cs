/*
 * Wraps the detailed search response. The concrete List is the deserialization target, and the
 * explicit interface member returns that same list as an IEnumerable of the interface through
 * covariance, so a null list surfaces as null.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses
{
    using Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

    public class DTPickAllocationSearchResults : IDetailedPickAllocationSearchResults
    {
        #region Properties

        public List<DTPickAllocationSearchResult> DetailedPickAllocations { get; set; }

        #endregion

        #region IDetailedPickAllocationSearchResults

        IEnumerable<IDetailedPickAllocationSearchResult> IDetailedPickAllocationSearchResults.DetailedPickAllocations => DetailedPickAllocations;

        #endregion
    }
}
