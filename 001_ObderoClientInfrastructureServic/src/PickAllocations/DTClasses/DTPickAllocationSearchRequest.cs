/*
 * Body that SearchPickAllocationsAsync posts as JSON to the detailed search path; it holds license
 * plate ids, two include flags and a list of allocation source pairs.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses
{
    using Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

    public class DTPickAllocationSearchRequest : IPickAllocationSearchRequest
    {
        #region Properties
        public IEnumerable<int> LicensePlateIds { get; set; }
        public bool IncludePicked { get; set; }
        public bool IncludePrice { get; set; }
        /// <summary>
        /// Typed as the interface rather than DTPickAllocationFromDetails, so any
        /// IPickAllocationFromDetails implementation can be placed in the list.
        /// </summary>
        public IEnumerable<IPickAllocationFromDetails> AllocationFromDetails { get; set; }

        #endregion
    }
}
