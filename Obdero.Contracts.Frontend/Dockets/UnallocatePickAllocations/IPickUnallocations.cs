/*
 * Pick unallocations exposed as a plain enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;

public interface IPickUnallocations
{
    IEnumerable<IPickUnallocation> PickUnallocations { get; }
}
