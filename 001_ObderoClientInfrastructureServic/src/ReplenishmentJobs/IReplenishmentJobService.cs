using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.CreateReplenishmentJob;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.GetAllocatableStock;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;

/// <summary>
/// Handles API calls related to replenishment jobs
/// </summary>
public interface IReplenishmentJobService
{
    /// <summary>
    /// Searches for details of replenishment jobs using the given search criteria. The search returns any replenishment jobs that match all of the given search parameters.
    /// </summary>
    Task<IResult<DTDetailedReplenishmentJobCollection>> SearchReplenishmentJobsAsync(
        IReadOnlyCollection<int> storageBinIds = null, IReadOnlyCollection<int> productIds = null,
        IReadOnlyCollection<int> warehouseIds = null, IReadOnlyCollection<int> accountOwnerIds = null,
        DateTimeOffset? fromMovementDate = null, DateTimeOffset? toMovementDate = null,
        IReadOnlyCollection<ReplenishmentJobStatus> statuses = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Reserves a unique replenishment job number for a particular warehouse
    /// </summary>
    Task<IResult<DTReserveReplenishmentNumberResponse>> ReserveReplenishmentNumberAsync(int warehouseId);

    /// <summary>
    /// Creates a new replenishment job using the provided data
    /// </summary>
    Task<IResult<DTCreatedReplenishmentJob>> CreateReplenishmentJobAsync(int accountOwnerId, int accountOwnerRecordTypeId,
        int productId, int targetCapacityBaseQuantity, int targetCapacityProductUomId, int storageBinId, int warehouseId, DateTime movementDate);

    /// <summary>
    /// Deletes an existing replenishment job
    /// </summary>
    Task<IResult> DeleteReplenishmentJobAsync(int replenishmentJobId);

    /// <summary>
    /// Adds source license plate ids to a replenishment job
    /// </summary>
    Task<IResult> AddSourceLicensePlatesAsync(int replenishmentJobId, IEnumerable<int> licensePlateIds);

    /// <summary>
    /// Confirms a replenishment job. The given license plate points to where the confirmed product should be
    /// </summary>
    Task<IResult> ConfirmReplenishmentJobAsync(int replenishmentJobId, int licensePlateId);

    /// <summary>
    /// Gets a collection of allocatable stock information for suggested source stock license plates for a specific replenishment job.
    /// This should be called after configuring the replenishment setting criteria and before adding source license plates to the job.
    /// </summary>
    Task<IResult<DTAllocatableStockCollection>> GetAllocatableStockAsync(
        int replenishmentJobId, CancellationToken cancelToken = default);

    /// <summary>
    /// Gets a replenishment job by id.
    /// </summary>
    Task<IResult<DTDetailedReplenishmentJob>> GetReplenishmentJobByIdAsync(int replenishmentJobId, CancellationToken cancelToken = default);
}
