/*
 * Response exposing created relocation job details as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

public interface ICreatedRelocationJobDetailsResponse
{
    IEnumerable<ICreatedRelocationJobDetail> CreatedJobDetails { get; }
}
