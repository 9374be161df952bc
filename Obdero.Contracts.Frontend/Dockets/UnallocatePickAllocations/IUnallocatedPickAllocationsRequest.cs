/*
 * Request that names the pick allocations to unallocate by integer id.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;

public interface IUnallocatedPickAllocationsRequest
{
    IEnumerable<int> PickAllocationIds { get; }
}
