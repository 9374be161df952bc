/*
 * Put allocation request pairing docket items with storage bins.
 */
using Obdero.Contracts.Frontend.Dockets.AllocatePutDocketItems;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations
{
    /// <summary>
    /// Class that represents payload for AllocatePutDocketItemsRequest
    /// </summary>
    internal class DTAllocatePutDocketItemsRequest : IAllocatePutDocketItemsRequest
    {
        /// <summary>
        /// Keys are docket item ids, so each appears at most once; a bin value may be null.
        /// </summary>
        public IDictionary<int, int?> DocketItemIdAndBinIds { get; set; }
    }
}
