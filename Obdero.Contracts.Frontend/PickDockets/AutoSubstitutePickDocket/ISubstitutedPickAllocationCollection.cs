/*
 * Auto-substitution results as a read-only collection, unlike the enumerable PickAllocations
 * counterpart.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;

public interface ISubstitutedPickAllocationCollection
{
    IReadOnlyCollection<ISubstitutedPickAllocation> SubstitutedPickAllocations { get; }
}
