/*
 * Declares the stock contract: stock-on-hand queries (consolidated, detailed, workshop, summary,
 * by bin, for stocktake, relocation and adjustment), allocatable-stock lookup, search, and
 * stock-changing calls to adjust, relocate, unlock, split and update replenishment settings. Every
 * method returns an IResult, typed where data comes back. Most queries take a CancellationToken,
 * while the stock-changing calls and GetStockAsync take none, so those cannot be cancelled through
 * this contract.
 */
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.Contracts.Frontend.Stock.SplitStock;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Stock
{
    public interface IStockService
    {
        /// <summary>
        /// The cancellation token has no default here, as in GetStocktakeStockAsync and
        /// GetLicensePlateReplenishmentSettingsAsync, so callers must pass one.
        /// </summary>
        Task<IResult<DTProductConsolidatedStock>> GetProductSohConsolidatedAsync(int productId, int warehouseId, System.Threading.CancellationToken cancelToken);
        /// <summary>
        /// debtorId is nullable but has no default, so callers pass null explicitly to omit it;
        /// storageBinIds is required.
        /// </summary>
        Task<IResult<DTStocktakeStock>> GetStocktakeStockAsync(int warehouseId, int? debtorId, IEnumerable<int> storageBinIds, System.Threading.CancellationToken cancelToken);
        /// <summary>
        /// Only warehouseIds is required; every other filter defaults to null, except
        /// includeQuarantineStock, which defaults to true and must be set to false to drop
        /// quarantined stock.
        /// </summary>
        Task<IResult<DTDetailedStockOnHandCollection>> GetDetailedStockOnHandAsync(IEnumerable<int> warehouseIds, IEnumerable<int> licensePlateIds = default, DateTimeOffset? asAtDate = default, IEnumerable<int> accountOwnerIds = default, int? accountOwnerRecordTypeId = default, IEnumerable<int> productGroupIds = default, IEnumerable<int> productIds = default, IEnumerable<int> pickPutUomIds = default, IEnumerable<int> handlingUomIds = default, IEnumerable<int> handlingUnitTypeIds = default, IEnumerable<string> batches = default, IEnumerable<string> serials = default, IEnumerable<string> ssccs = default, IEnumerable<DateRequirementType> dateRequirementTypes = default, IEnumerable<DateTime> dateRequirements = default, bool includeQuarantineStock = true, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// Workshop counterpart of the detailed query with filter-prefixed parameters: again only
        /// warehouseIds is required, filterIncludeQuarantinedStock defaults to true and
        /// filterExcludeConsignmentStock to false.
        /// </summary>
        Task<IResult<IDetailedWorkshopStockOnHandCollection>> GetDetailedWorkshopStockOnHandAsync(IEnumerable<int> warehouseIds, DateTimeOffset? asAtDate = default, IEnumerable<int> filterLicensePlateIds = default, IEnumerable<int> filterMasterProductIds = default, IEnumerable<int> filterSupplierIds = default, bool filterExcludeConsignmentStock = false, IEnumerable<int> filterProductGroupIds = default, IEnumerable<int> filterSupplierProductIds = default, IEnumerable<int> filterPickPutUomIds = default, IEnumerable<int> filterHandlingUomIds = default, IEnumerable<int> filterHandlingUnitTypeIds = default, IEnumerable<string> filterBatches = default, IEnumerable<string> filterSerials = default, IEnumerable<DateRequirementType> filterDateRequirementTypes = default, IEnumerable<DateTime> filterDateRequirements = default, bool filterIncludeQuarantinedStock = true, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// licensePlateId is nullable with no default, so callers always pass it, null included.
        /// </summary>
        Task<IResult<DTStockOnHandForAdjustmentCollection>> GetStockOnHandForAdjustmentAsync(int storageBinId, int? licensePlateId, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// Takes all adjustments as one sequence and returns an untyped IResult, so callers learn
        /// only status and errors.
        /// </summary>
        Task<IResult> AdjustStockAsync(IEnumerable<DTStockToAdjust> stockToAdjust);
        /// <summary>
        /// Every filter is positional with no default except the token; dateRequirement,
        /// receiverId, deliveryDate and baseQuantityToAllocate accept null, while
        /// minimumBaseQuantity and minimumAvailableBaseQuantity must be given as ints.
        /// </summary>
        Task<IResult<DTPickAllocationStockLocations>> GetAllocatableStockAsync(int productId, int warehouseId, string batch, string serial, DateTime? dateRequirement, string thirdPartyReference, int? receiverId, DateTime? deliveryDate, IEnumerable<int> pickedLicensePlateIds, int? baseQuantityToAllocate, int minimumBaseQuantity, int minimumAvailableBaseQuantity, bool includeReplenishments, System.Threading.CancellationToken cancelToken = default);
        Task<IResult<DTStock>> GetStockAsync(int id);
        /// <summary>
        /// Search criteria travel as one DTStockSearch object instead of separate parameters.
        /// </summary>
        Task<IResult<DTStockSearchResult>> SearchStockAsync(DTStockSearch stockSearch, System.Threading.CancellationToken cancelToken = default);
        Task<IResult> RelocateStockAsync(DTRelocateStockRequest relocateStockRequest);
        /// <summary>
        /// Account owner is identified by both accountOwnerId and accountOwnerRecordTypeId.
        /// </summary>
        Task<IResult<DTSerialExists>> SerialExistsAsync(string serial, int warehouseId, int accountOwnerId, int accountOwnerRecordTypeId, System.Threading.CancellationToken cancelToken = default);
        Task<IResult<IEnumerable<DTLicensePlateReplenishmentSettings>>> GetLicensePlateReplenishmentSettingsAsync(int licensePlateId, System.Threading.CancellationToken cancelToken);
        /// <summary>
        /// requestedBy is passed as a plain string alongside the update payload.
        /// </summary>
        Task<IResult> UpdateLicensePlatesReplenishmentSettingsAsync(DTUpdateLicensePlateReplenishmentSettings licensePlateToUpdate, string requestedBy);
        /// <summary>
        /// Only warehouseIds is required; includeQuarantined defaults to false here, the opposite
        /// of the true defaults in the detailed and workshop queries.
        /// </summary>
        Task<IResult<DTClasses.SohSummary.DTStockOnHandSummaryCollection>> GetStockOnHandSummaryAsync(IEnumerable<int> warehouseIds, int? productId = default, int? debtorId = default, int? creditorId = default, int? productGroupId = default, string batch = default, DateRequirementType? dateRequirementType = default, DateTime? dateRequirement = default, bool includeQuarantined = false, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// All three id lists are required, with no defaults.
        /// </summary>
        Task<IResult<DTReplenishmentLicensePlateCollection>> GetReplenishmentLicensePlatesAsync(IEnumerable<int> warehouseIds, IEnumerable<int> licensePlateIds, IEnumerable<int> debtorIds, System.Threading.CancellationToken cancelToken = default);
        Task<IResult<DTRelocationStock>> GetRelocationSohConsolidatedAsync(int storageBinId, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// One description string applies to every license plate id unlocked in the call.
        /// </summary>
        Task<IResult> UnlockStockAsync(IEnumerable<int> licensePlateIds, string description);
        Task<IResult<DTMeasuredStock>> GetMeasuredStockByBinAsync(int storageBinId, System.Threading.CancellationToken cancelToken = default);
        /// <summary>
        /// splitLicensePlateNumber comes from the caller; the resulting plates come back as an
        /// ISplitLicensePlateCollection.
        /// </summary>
        Task<IResult<ISplitLicensePlateCollection>> SplitStockAsync(int licensePlateId, int baseQuantity, string splitLicensePlateNumber);
    }
}
