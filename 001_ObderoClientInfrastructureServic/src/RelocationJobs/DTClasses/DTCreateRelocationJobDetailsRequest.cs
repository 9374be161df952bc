/*
 * Carries the details to create and is sent whole as the JSON body; the explicit member returns
 * the same typed list through IEnumerable covariance.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTCreateRelocationJobDetailsRequest : ICreateRelocationJobDetailsRequest 
    {
        IEnumerable<IRelocationJobDetailToCreate> ICreateRelocationJobDetailsRequest.JobDetailsToCreate => JobDetailsToCreate;

        public IEnumerable<DTRelocationJobDetailToCreate> JobDetailsToCreate { get; set; }
    }
}
