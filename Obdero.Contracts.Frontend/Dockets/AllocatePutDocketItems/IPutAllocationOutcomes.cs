/*
 * Put allocation outcomes exposed as a plain enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.AllocatePutDocketItems;

public interface IPutAllocationOutcomes
{
    IEnumerable<IPutAllocationOutcome> PutAllocationOutcomes { get; }
}
