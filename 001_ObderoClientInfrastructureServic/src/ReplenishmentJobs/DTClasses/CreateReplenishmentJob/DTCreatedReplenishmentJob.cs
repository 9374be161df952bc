/*
 * The body returned after a replenishment job is created, giving the new job's id and its job
 * number.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.CreateReplenishmentJob;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.CreateReplenishmentJob
{
    public class DTCreatedReplenishmentJob : ICreatedReplenishmentJobResponse
    {
        public int Id { get; set; }
        public string JobNumber { get; set; }
    }
}
