/*
 * Pick allocations result, exposed as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;

public interface IPickAllocations
{
    IEnumerable<IPickAllocation> PickAllocations { get; }
}
