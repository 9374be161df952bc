/*
 * Receives the job number string that ReserveJobNumberAsync reads back from the reservation
 * response.
 */
using Obdero.Contracts.Frontend.RelocationJobs.ReserveRelocationNumber;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    internal class DTReserveRelocationNumberResponse : IReserveRelocationNumberResponse
    {
        public string ReserveRelocationNumber { get; set; }
    }
}
