/*
 * Request that lists the pick allocations to create as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;

public interface ICreatePickAllocationsRequest
{
    IEnumerable<IPickAllocationToCreate> PickAllocationsToCreate { get; }
}
