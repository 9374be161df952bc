/*
 * Detailed pick allocations of a docket, exposed as an enumerable sequence with no promised count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.GetDocketDetailedPickAllocations;

public interface IDocketDetailedPickAllocationCollection
{
    IEnumerable<IDocketDetailedPickAllocation> DetailedPickAllocations { get; }
}
