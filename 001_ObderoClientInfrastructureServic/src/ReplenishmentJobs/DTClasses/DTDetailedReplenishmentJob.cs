/*
 * A full replenishment job as returned to the client, deserialized both from the search endpoint's
 * collection and from the get-by-id endpoint. It pairs each referenced id (account owner, product,
 * target capacity unit of measure and config set, storage bin, warehouse) with its display text.
 * It also carries the job's source, its status and who created, confirmed or cancelled it.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.SearchReplenishmentJobs;
using Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses
{
    public class DTDetailedReplenishmentJob : IDetailedReplenishmentJob
    {
        public int Id { get; set; }
        public string JobNumber { get; set; }
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public string AccountOwnerName { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// The target capacity is given as a base quantity next to the unit-of-measure id, name and
        /// base conversion that go with it, all as plain values with no arithmetic done here.
        /// </summary>
        public int TargetCapacityBaseQuantity { get; set; }
        public int TargetCapacityProductUomId { get; set; }
        public string TargetCapacityProductUomName { get; set; }
        public int TargetCapacityProductUomBaseConversion { get; set; }
        public int TargetCapacityConfigSetId { get; set; }
        public string TargetCapacityConfigSetName { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public ReplenishmentJobSource Source { get; set; }
        public ReplenishmentJobStatus Status { get; set; }
        /// <summary>
        /// A DateTimeOffset here, while the create request sends a DateTime; the create call marks
        /// that value as UTC first.
        /// </summary>
        public DateTimeOffset MovementDate { get; set; }
        /// <summary>
        /// The confirmation and cancellation times are nullable, so a payload that leaves them out
        /// deserializes to null rather than to a default date.
        /// </summary>
        public DateTimeOffset? ConfirmedAt { get; set; }
        public string ConfirmedBy { get; set; }
        public DateTimeOffset? CancelledAt { get; set; }
        public string CancelledBy { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// The initializer matches the default for bool, so a payload with no Inactive field yields
        /// false.
        /// </summary>
        public bool Inactive { get; set; } = false;
    }
}
