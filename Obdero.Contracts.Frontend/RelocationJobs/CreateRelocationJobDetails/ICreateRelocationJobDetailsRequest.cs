/*
 * Request carrying relocation job details to create as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

public interface ICreateRelocationJobDetailsRequest
{
    IEnumerable<IRelocationJobDetailToCreate> JobDetailsToCreate { get; }
}
