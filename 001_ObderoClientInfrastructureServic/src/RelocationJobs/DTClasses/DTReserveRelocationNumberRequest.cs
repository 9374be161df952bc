/*
 * Carries the warehouse ID that ReserveJobNumberAsync posts to reserve a job number.
 */
using Obdero.Contracts.Frontend.RelocationJobs.ReserveRelocationNumber;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    internal class DTReserveRelocationNumberRequest: IReserveRelocationNumberRequest
    {
        public int WarehouseId { get; set; }
    }
}
