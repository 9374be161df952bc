/*
 * A single-field response that carries the replenishment number reserved for a warehouse by the
 * service's reserve call.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses
{
    public class DTReserveReplenishmentNumberResponse : IReserveReplenishmentNumberResponse
    {
        public string ReserveReplenishmentNumber { get; set; }
    }
}
