/*
 * Wraps the list of pick allocation results returned for a create request.
 */
using Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    /// <summary>
    /// Class that represents payload for GetCreatePickAllocationsResponse
    /// </summary>
    public class DTPickAllocations : IPickAllocations
    {
        public List<DTPickAllocation> PickAllocations { get; set; }
        /// <summary>
        /// Exposes the same list as IEnumerable of IPickAllocation; no copy is made.
        /// </summary>
        IEnumerable<IPickAllocation> IPickAllocations.PickAllocations => PickAllocations;
    }
}
