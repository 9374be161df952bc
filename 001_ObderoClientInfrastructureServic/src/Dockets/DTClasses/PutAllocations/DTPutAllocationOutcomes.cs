/*
 * Wraps the list of put allocation outcomes for a docket items allocation request.
 */
using Obdero.Contracts.Frontend.Dockets.AllocatePutDocketItems;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations
{
    /// <summary>
    /// Class that represents payload for GetAllocatePutDocketItemsResponse
    /// </summary>
    public class DTPutAllocationOutcomes : IPutAllocationOutcomes
    {
        public List<DTPutAllocationOutcome> PutAllocationOutcomes { get; set; }
        /// <summary>
        /// Returns the same list reference typed as IEnumerable of IPutAllocationOutcome, so a null
        /// list stays null.
        /// </summary>
        IEnumerable<IPutAllocationOutcome> IPutAllocationOutcomes.PutAllocationOutcomes => PutAllocationOutcomes;
    }
}
