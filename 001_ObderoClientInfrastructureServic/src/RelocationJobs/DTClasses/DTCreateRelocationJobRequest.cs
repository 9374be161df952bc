/*
 * Holds the job number, warehouse ID and movement date that CreateJobAsync posts as JSON to create
 * a job.
 */
using System;
using Obdero.Contracts.Frontend.Relocations;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    internal class DTCreateRelocationJobRequest : ICreateRelocationJobRequest
    {
        public string JobNumber { get; set; }
        public int WarehouseId { get; set; }
        public DateTime MovementDate { get; set; }
    }
}
