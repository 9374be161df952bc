/*
 * Exposes relocation jobs as an enumerable sequence of IRelocationJob items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobs;

public interface IRelocationJobCollection
{
    IEnumerable<IRelocationJob> RelocationJobs { get; }
}
