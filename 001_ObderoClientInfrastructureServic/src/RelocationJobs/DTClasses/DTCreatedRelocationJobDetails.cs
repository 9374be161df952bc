/*
 * Receives the details created by CreateJobDetailsAsync; the explicit interface member returns the
 * same typed sequence, which covariance lets pass as the contract's element type.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTCreatedRelocationJobDetails : ICreatedRelocationJobDetailsResponse
    {
        IEnumerable<ICreatedRelocationJobDetail> ICreatedRelocationJobDetailsResponse.CreatedJobDetails => CreatedJobDetails;

        public IEnumerable<DTCreatedRelocationJobDetail> CreatedJobDetails { get; set; }
    }
}
