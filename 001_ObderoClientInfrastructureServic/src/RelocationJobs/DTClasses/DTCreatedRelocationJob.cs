/*
 * Reads the identifier of the newly created job from CreateJobAsync's response.
 */
using Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJob;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTCreatedRelocationJob : ICreatedRelocationJobResponse
    {
        public int RelocationJobId { get; set; }
    }
}
