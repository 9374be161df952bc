/*
 * Receives the jobs found by SearchRelocationJobsAsync; the explicit member hands back the same
 * typed sequence under the contract's element type through IEnumerable covariance.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobs;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    /// <inheritdoc />
    public class DTRelocationJobCollection : IRelocationJobCollection
    {
        IEnumerable<IRelocationJob> IRelocationJobCollection.RelocationJobs => this.RelocationJobs;

        /// <inheritdoc />
        public IEnumerable<DTRelocationJob> RelocationJobs { get; set; }
    }
}
