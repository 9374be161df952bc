/*
 * Exposes relocation job details as an enumerable of IRelocationJobDetail.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobDetails;

public interface IRelocationJobDetailCollection
{
    IEnumerable<IRelocationJobDetail> RelocationJobDetails { get; }
}
