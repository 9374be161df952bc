/*
 * One result entry of a pick allocation request, linking a license plate and docket item to the
 * allocation made and any errors.
 */
using Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    /// <summary>
    /// Class that represents payload for GetCreatePickAllocationsResponse
    /// </summary>
    public class DTPickAllocation : IPickAllocation
    {
        public int LicensePlateId { get; set; }
        public int DocketItemId { get; set; }
        /// <summary>
        /// Nullable, so an entry may lack an allocation id.
        /// </summary>
        public int? AllocationId { get; set; }
        public int AllocatedQuantity { get; set; }
        public IEnumerable<string> Errors { get; set; }
    }
}
