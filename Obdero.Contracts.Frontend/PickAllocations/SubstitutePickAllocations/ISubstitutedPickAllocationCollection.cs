/*
 * Exposes substituted pick allocations as an enumerable sequence of items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

public interface ISubstitutedPickAllocationCollection
{
    IEnumerable<ISubstitutedPickAllocation> SubstitutedPickAllocations { get; }
}
