/*
 * Request listing the pick allocation ids to unallocate; the interface exposes that same list as
 * IEnumerable of int.
 */
using Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    public class DTUnallocatePickAllocationsRequest: IUnallocatedPickAllocationsRequest
    {
        public List<int> PickAllocationIds { get; set; }
        IEnumerable<int> IUnallocatedPickAllocationsRequest.PickAllocationIds => PickAllocationIds;
    }
}
