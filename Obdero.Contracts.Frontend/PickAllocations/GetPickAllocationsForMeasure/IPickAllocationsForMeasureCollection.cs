/*
 * Exposes pick allocations for a measure as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.PickAllocations.GetPickAllocationsForMeasure;

public interface IPickAllocationsForMeasureCollection
{
    IEnumerable<IPickAllocationForMeasure> PickAllocations { get; }
}
