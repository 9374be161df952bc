/*
 * A request body for creating a replenishment job, which the service fills from its method
 * arguments and posts as JSON.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.CreateReplenishmentJob;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.CreateReplenishmentJob
{
    internal class DTCreateReplenishmentJobRequest : ICreateReplenishmentJobRequest
    {
        /// <summary>
        /// The service copies these ids through without checking them, so zero or negative values
        /// reach the server unchanged.
        /// </summary>
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public int ProductId { get; set; }
        public int TargetCapacityBaseQuantity { get; set; }
        public int TargetCapacityProductUomId { get; set; }
        public int StorageBinId { get; set; }
        public int WarehouseId { get; set; }
        /// <summary>
        /// Kept as a DateTime, unlike the DateTimeOffset on the detailed job; the service marks its
        /// Kind as UTC before assigning it.
        /// </summary>
        public DateTime MovementDate { get; set; }
    }
}
