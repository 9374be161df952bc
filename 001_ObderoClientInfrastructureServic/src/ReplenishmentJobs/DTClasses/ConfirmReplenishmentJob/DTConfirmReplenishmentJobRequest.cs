/*
 * A request body for confirming a replenishment job, carrying the one license plate id that the
 * service sends as JSON.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.ConfirmReplenishmentJob;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.ConfirmReplenishmentJob
{
    public class DTConfirmReplenishmentJobRequest : IConfirmReplenishmentJobRequest
    {
        public int LicensePlateId { get; set; }
    }
}
