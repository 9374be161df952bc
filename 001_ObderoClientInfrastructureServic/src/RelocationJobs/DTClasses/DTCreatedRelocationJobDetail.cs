/*
 * One created detail as returned by CreateJobDetailsAsync: its new ID and the license plate and
 * consolidation IDs it refers to, both nullable.
 */
using Obdero.Contracts.Frontend.RelocationJobs.CreateRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTCreatedRelocationJobDetail : ICreatedRelocationJobDetail
    {
        public int JobDetailId { get; set; }
        public int? LicensePlateId { get; set; }
        public int? ConsolidationId { get; set; }
    }
}
