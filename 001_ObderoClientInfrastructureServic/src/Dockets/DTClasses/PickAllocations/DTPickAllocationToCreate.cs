/*
 * One allocation to request: a license plate, an optional quantity and the docket items it applies
 * to.
 */
using Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    public class DTPickAllocationToCreate : IPickAllocationToCreate
    {
        public int LicensePlateId { get; set; }
        /// <summary>
        /// Nullable; null is distinct from zero.
        /// </summary>
        public int? QuantityToAllocate { get; set; }
        public bool BypassMinimumLeave { get; set; }
        public IEnumerable<int> DocketItemIds { get; set; }
    }
}
