/*
 * Result of validating one docket item's put allocation: the item, its bin if any, a success flag
 * and error messages.
 */
using Obdero.Contracts.Frontend.Dockets.AllocatePutDocketItems;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations
{
    /// <summary>
    /// Class that represents payload for GetAllocatePutDocketItemsResponse
    /// </summary>
    public class DTPutAllocationOutcome : IPutAllocationOutcome
    {
        public int DocketItemId { get; set; }
        /// <summary>
        /// Nullable, so an outcome may carry no bin.
        /// </summary>
        public int? StorageBinId { get; set; }
        public bool ValidationSuccessful { get; set; }
        public IEnumerable<string> ErrorMessages { get; set; }
    }
}
