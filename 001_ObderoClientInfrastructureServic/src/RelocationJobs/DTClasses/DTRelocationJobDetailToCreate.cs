/*
 * One detail to create: the destination bin, plus a license plate ID and a consolidation ID, both
 * of which may be null.
 */
using Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTRelocationJobDetailToCreate : IRelocationJobDetailToCreate
    {
        public int? LicensePlateId { get; set; }
        public int? ConsolidationId { get; set; }
        public int DestinationStorageBinId { get; set; }
    }
}
