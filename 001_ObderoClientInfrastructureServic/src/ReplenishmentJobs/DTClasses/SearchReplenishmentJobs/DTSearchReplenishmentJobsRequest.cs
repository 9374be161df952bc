/*
 * The filter body posted to the search endpoint, where each criterion is nullable so that a caller
 * can leave it unset.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.SearchReplenishmentJobs;
using Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs;
using System;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.SearchReplenishmentJobs
{
    internal class DTSearchReplenishmentJobsRequest : ISearchReplenishmentJobRequest
    {
        public IReadOnlyCollection<int> StorageBinIds { get; set; }
        public IReadOnlyCollection<int> ProductIds { get; set; }
        public IReadOnlyCollection<int> WarehouseIds { get; set; }
        public IReadOnlyCollection<int> AccountOwnerIds { get; set; }
        /// <summary>
        /// The service's search method has no parameter for this field and never assigns it, so it
        /// is always serialized as null.
        /// </summary>
        public int? AccountOwnerRecordTypeId { get; set; }
        public DateTimeOffset? FromMovementDate { get; set; }
        public DateTimeOffset? ToMovementDate { get; set; }
        public IReadOnlyCollection<ReplenishmentJobStatus> Statuses { get; set; }
    }
}
