/*
 * Wraps the stock HTTP API for the client. Each public method checks its arguments locally, then
 * builds a relative request as a query string, a path template or a JSON body. It sends the
 * request through a client from IHttpClientFactory and turns the response into an IResult with
 * ToResultAsync. Validation failures and exceptions inside the try blocks come back as failed
 * results carrying messages rather than being thrown, and exceptions are logged. Several read
 * methods instead report cancellation by the caller's own token as a successful, empty result.
 * Detailed stock-on-hand queries filtered by license plates are split into batches of 30, run
 * concurrently and merged into one result.
 */
using System.Net.Http.Json;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetAllocatableStock;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.Contracts.Frontend.Stock.SplitStock;
using Obdero.ErpShared.Enums.Inventory.Product;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.Stock;

/// <summary>
/// Both dependencies are resolved from the service provider in field initialisers, so construction
/// needs IHttpClientFactory and ILogger&lt;StockService&gt; to be registered; GetRequiredService
/// throws otherwise. No per-call state is kept in fields, so concurrent calls share only these two
/// services.
/// </summary>
internal sealed class StockService(IServiceProvider serviceProvider) : IStockService
{
    /// <summary>
    /// Route template used by both the read and the update of replenishment settings. string.Format
    /// puts the license plate id into {0}, so 15 becomes
    /// "license-plates/15/replenishment-settings".
    /// </summary>
    private const string _LICENSE_PLATE_REPLENISHMENT_SETTINGS_ENDPOINT =
        "license-plates/{0}/replenishment-settings";

    /// <summary>
    /// Argument order matters: {0} takes the product id and {1} the warehouse id. For example,
    /// productId 8 and warehouseId 3 give "stock/consolidated?productId=8&amp;warehouseId=3".
    /// </summary>
    private const string _PRODUCT_SOH_CONSOLIDATED_ENDPOINT =
        "stock/consolidated?productId={0}&warehouseId={1}";

    /// <summary>
    /// Base path only; GetDetailedStockOnHandInternalAsync appends the query string it builds from
    /// the non-empty filters.
    /// </summary>
    private const string _PRODUCT_DETAILED_SOH_CONSOLIDATED_ENDPOINT =
        "stock/detailed";

    private const string _STOCKTAKE_SOH_ENDPOINT =
        "stock/get-stocktake";

    private const string _ADJUSTMENT_SOH_ENDPOINT =
        "stock/adjustment";

    private const string _ADJUST_STOCK_ENDPOINT =
        "stock";

    private const string _STOCK_SEARCH_ENDPOINT =
        "stock/search";

    private const string _RELOCATE_STOCK_ENDPOINT =
        "stock/relocate";

    /// <summary>
    /// GetRelocationSohConsolidatedAsync fills {0} with the storage bin id, which it has already
    /// checked to be positive.
    /// </summary>
    private const string _RELOCATION_SOH_ENDPOINT =
        "stock/relocation?storageBinId={0}";

    private const string _REPLENISHMENT_ENDPOINT =
        "stock/replenishments";

    /// <summary>
    /// {0} receives the stock id unchecked, so any int, including zero or a negative, ends up in
    /// the path.
    /// </summary>
    private const string _GET_STOCK =
        "stock/{0}";

    private const string _GET_STOCK_SUMMARY =
        "stock/summary";
    
    private const string _GET_WORKSHOP_DETAILED_STOCK_ENDPOINT =
        "stock/detailed-workshop-search";

    /// <summary>
    /// Every endpoint in this class is a relative path, so the default unnamed client created from
    /// this factory needs a BaseAddress; HttpClient rejects a relative request URI without one.
    /// </summary>
    private readonly IHttpClientFactory _httpClientFactory =
        serviceProvider.GetRequiredService<IHttpClientFactory>();

    private readonly ILogger<StockService> _logger =
        serviceProvider.GetRequiredService<ILogger<StockService>>();

    /// <summary>
    /// Both ids must be positive before any request goes out. When both are invalid, the warehouse
    /// check runs first, so productId 0 with warehouseId 0 reports only the missing warehouse id.
    /// </summary>
    public async Task<IResult<DTProductConsolidatedStock>> GetProductSohConsolidatedAsync(int productId, int warehouseId, CancellationToken cancelToken = default)
    {
        IResult<DTProductConsolidatedStock>? result;

        try
        {
            if (productId > 0 && warehouseId > 0)
            {
                var client = _httpClientFactory.CreateClient();
                var endpoint = string.Format(_PRODUCT_SOH_CONSOLIDATED_ENDPOINT, productId, warehouseId);
                var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTProductConsolidatedStock>().ConfigureAwait(false);
            }
            else if (warehouseId <= 0)
            {
                result = DTResult<DTProductConsolidatedStock>
                    .Fail("No Warehouse Id has been specified");

                // The interpolated string's doubled braces leave {class} and {method} as
                // structured logging placeholders, which the two nameof arguments then fill.
                _logger.LogError($"{{class}}.{{method}} No Warehouse Id has been specified",
                    nameof(StockService), nameof(GetProductSohConsolidatedAsync));
            }
            else
            {
                result = DTResult<DTProductConsolidatedStock>
                    .Fail("No Product Id has been specified");

                _logger.LogError($"{{class}}.{{method}} No Product Id has been specified",
                    nameof(StockService), nameof(GetProductSohConsolidatedAsync));
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // Only cancellation by the caller's own token lands here, and it is reported as
            // success with an empty DTO. Cancellation from any other source, such as an HttpClient
            // timeout, fails the filter and falls to the general handler below.
            result = DTResult<DTProductConsolidatedStock>
                .Succeed(new DTProductConsolidatedStock());
        }
        catch (Exception ex)
        {
            // Any other exception becomes a failed result that carries just the exception message;
            // the full exception, with stack trace, goes only to the log.
            result = DTResult<DTProductConsolidatedStock>
                .Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetProductSohConsolidatedAsync));
        }

        return result;
    }

    /// <summary>
    /// All three id lists are checked before the call, and every problem is gathered into one
    /// failure instead of stopping at the first. Warehouse ids are required, but only one has to be
    /// positive, so [0, 5] passes and both values are sent. License plate and debtor ids are
    /// optional, yet when given, each one must be positive.
    /// </summary>
    public async Task<IResult<DTReplenishmentLicensePlateCollection>> GetReplenishmentLicensePlatesAsync(
        IEnumerable<int> warehouseIds,
        IEnumerable<int> licensePlateIds,
        IEnumerable<int> debtorIds,
        CancellationToken cancelToken = default)
    {
        IResult<DTReplenishmentLicensePlateCollection>? result;
        List<string> errors = [];

        try
        {
            if (warehouseIds == null || !warehouseIds.Any(x => x > 0))
            {
                errors.Add("No valid warehouse Ids were provided.");
            }

            // For a null list the null-conditional yields null and ?? false skips the check, so
            // leaving out the filter is allowed.
            if (licensePlateIds?.Any(id => id <= 0) ?? false)
            {
                // Lists the offending values for the message; for example, license plate ids [3,
                // 0, -2] produce "Invalid Ids: 0, -2".
                var invalidIds = string.Join(", ", licensePlateIds.Where(id => id <= 0));
                errors.Add($"One or more invalid License Plate Ids were provided. (Invalid Ids: {invalidIds})");
            }

            if (debtorIds?.Any(id => id <= 0) ?? false)
            {
                var invalidIds = string.Join(", ", debtorIds.Where(id => id <= 0));
                errors.Add($"One or more invalid Debtor Ids were provided. (Invalid Ids: {invalidIds})");
            }

            if (errors.Any())
            {
                // The failure carries every collected message, so a call with no positive
                // warehouse id and a bad debtor id returns two errors.
                result = DTResult<DTReplenishmentLicensePlateCollection>.Fail(errors);

                _logger.LogError($"{{class}}.{{method}} Invalid parameters: {{errors}}",
                    nameof(StockService), nameof(GetReplenishmentLicensePlatesAsync), errors);
            }
            else
            {
                // Parameters are validated - proceed with the request
                var client = _httpClientFactory.CreateClient();

                // Each id sequence is handed whole to AddRange under a singular key (warehouseId,
                // licensePlateId, debtorId), and ToQueryString renders the collection after the
                // fixed replenishment path.
                var queryParams = new System.Collections.Specialized.NameValueCollection();
                queryParams.AddRange("warehouseId", warehouseIds);
                queryParams.AddRange("licensePlateId", licensePlateIds);
                queryParams.AddRange("debtorId", debtorIds);

                var endpoint = $"{_REPLENISHMENT_ENDPOINT}?{queryParams.ToQueryString()}";
                var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTReplenishmentLicensePlateCollection>().ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            // There is no cancellation handler here, so a cancelled request comes back as a failed
            // result with the cancellation message and is logged as an error.
            result = DTResult<DTReplenishmentLicensePlateCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetReplenishmentLicensePlatesAsync));
        }

        return result;
    }

    /// <summary>
    /// Only the warehouse id is checked. The account owner id and the bin ids go into the POST body
    /// as given, so null or empty values reach the server unchanged. An invalid warehouse id
    /// produces a failure without a log entry.
    /// </summary>
    public async Task<IResult<DTStocktakeStock>> GetStocktakeStockAsync(int warehouseId, int? accountOwnerId, IEnumerable<int> storageBinIds, CancellationToken cancelToken)
    {
        IResult<DTStocktakeStock>? result = null;
        try
        {
            if (warehouseId > 0)
            {
                var client = _httpClientFactory.CreateClient();
                var response = await client.PostAsJsonAsync(_STOCKTAKE_SOH_ENDPOINT, new DTStocktakeStockRequest
                {
                    AccountOwnerId = accountOwnerId,
                    StorageBinIds = storageBinIds,
                    WarehouseId = warehouseId
                }, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTStocktakeStock>().ConfigureAwait(false);
            }
            else
            {
                result = DTResult<DTStocktakeStock>.Fail("No Warehouse Id has been specified");
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // Caller-token cancellation yields a successful, empty DTStocktakeStock, matching the
            // behaviour of the other read methods that have this handler.
            result = DTResult<DTStocktakeStock>.Succeed(new DTStocktakeStock());
        }
        catch (Exception ex)
        {
            result = DTResult<DTStocktakeStock>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}", nameof(StockService), nameof(GetStocktakeStockAsync));
        }

        return result;
    }

    /// <summary>
    /// There are no argument checks and no cancellation token; id 42 simply requests "stock/42".
    /// Exceptions, including a cancelled or timed-out request, become a logged failure.
    /// </summary>
    public async Task<IResult<DTStock>> GetStockAsync(int id)
    {
        IResult<DTStock>? result;

        try
        {
            var client = _httpClientFactory.CreateClient();
            var endpoint = string.Format(_GET_STOCK, id);
            var response = await client.GetAsync(endpoint).ConfigureAwait(false);
            result = await response.ToResultAsync<DTStock>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            result = DTResult<DTStock>.Fail(ex.Message);

            _logger.LogError(ex, $"Exception in {{class}}.{{method}}",
                nameof(StockService), nameof(GetStockAsync));
        }

        return result;
    }

    /// <summary>
    /// Entry point for detailed stock on hand. With a license plate filter, the ids are split into
    /// batches of 30 and one request per batch is sent concurrently, so each query string carries
    /// at most 30 license plate values; the results are then merged. Without that filter, a single
    /// request is made.
    /// </summary>
    public async Task<IResult<DTDetailedStockOnHandCollection>> GetDetailedStockOnHandAsync(
        IEnumerable<int> warehouseIds,
        IEnumerable<int>? licensePlateIds = null,
        DateTimeOffset? asAtDate = null,
        IEnumerable<int>? accountOwnerIds = null,
        int? accountOwnerRecordTypeId = null,
        IEnumerable<int>? productGroupIds = null,
        IEnumerable<int>? productIds = null,
        IEnumerable<int>? pickPutUomIds = null,
        IEnumerable<int>? handlingUomIds = null,
        IEnumerable<int>? handlingUnitTypeIds = null,
        IEnumerable<string>? batches = null,
        IEnumerable<string>? serials = null,
        IEnumerable<string>? ssccs = null,
        IEnumerable<DateRequirementType>? dateRequirementTypes = null,
        IEnumerable<DateTime>? dateRequirements = null,
        bool includeQuarantineStock = true,
        CancellationToken cancelToken = default
    )
    {
        IResult<DTDetailedStockOnHandCollection>? result;

        try
        {
            // A null list and an empty list both take the unbatched branch, so an empty filter
            // means no license plate filter, not no results.
            if (licensePlateIds?.Any() ?? false) // break into chunks of 30
            {
                // Select is lazy; Task.WhenAll enumerates it and starts every batch request at
                // once, so 65 ids become three concurrent requests of 30, 30 and 5. Each internal
                // call validates the warehouse ids itself, so an invalid warehouse list fails
                // every batch with the same message.
                var detailedStockTasks = EnumerableExtensions.Chunk(licensePlateIds, 30).Select(
                    ids => GetDetailedStockOnHandInternalAsync(
                        warehouseIds,
                        ids,
                        asAtDate,
                        accountOwnerIds,
                        accountOwnerRecordTypeId,
                        productGroupIds,
                        productIds,
                        pickPutUomIds,
                        handlingUomIds,
                        handlingUnitTypeIds,
                        batches,
                        serials,
                        ssccs,
                        dateRequirementTypes,
                        dateRequirements,
                        includeQuarantineStock,
                        cancelToken)
                );
                // WhenAll returns results in the order of the input tasks, so the merged list
                // follows the batch order.
                var detailedStockResults = await Task.WhenAll(detailedStockTasks).ConfigureAwait(false);
                
                // The merge is all or nothing. If any batch fails, the rows from the successful
                // batches are discarded and only the errors of the failing batches are returned.
                if (detailedStockResults.All(x => x.HasSucceeded))
                {
                    result = DTResult<DTDetailedStockOnHandCollection>
                        .Succeed(new DTDetailedStockOnHandCollection
                        {
                            DetailedStockOnHand = detailedStockResults
                                .SelectMany(x => x.Value.DetailedStockOnHand)
                                .ToList(),
                        });
                }
                else
                {
                    result = DTResult<DTDetailedStockOnHandCollection>
                        .Fail(detailedStockResults.Where(x => !x.HasSucceeded)
                            .SelectMany(x => x.Errors));
                }
            }
            else
            {
                // Applies the same merge logic to a single request, passing null so that no
                // license plate parameter is sent.
                var detailedStockTasks = new[] { GetDetailedStockOnHandInternalAsync(
                    warehouseIds,
                    null,
                    asAtDate,
                    accountOwnerIds,
                    accountOwnerRecordTypeId,
                    productGroupIds,
                    productIds,
                    pickPutUomIds,
                    handlingUomIds,
                    handlingUnitTypeIds,
                    batches,
                    serials,
                    ssccs,
                    dateRequirementTypes,
                    dateRequirements,
                    includeQuarantineStock,
                    cancelToken)
                };
                var detailedStockResults = await Task.WhenAll(detailedStockTasks).ConfigureAwait(false);

                if (detailedStockResults.All(x => x.HasSucceeded))
                {
                    result = DTResult<DTDetailedStockOnHandCollection>
                        .Succeed(new DTDetailedStockOnHandCollection
                        {
                            DetailedStockOnHand = detailedStockResults
                                .SelectMany(x => x.Value.DetailedStockOnHand)
                                .ToList(),
                        });
                }
                else
                {
                    result = DTResult<DTDetailedStockOnHandCollection>
                        .Fail(detailedStockResults.Where(x => !x.HasSucceeded)
                            .SelectMany(x => x.Errors));
                }
            }
        }
        catch (Exception ex)
        {
            // Reached only for exceptions raised outside the internal calls, since each of those
            // converts its own exceptions into failed results.
            result = DTResult<DTDetailedStockOnHandCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetDetailedStockOnHandAsync));
        }

        return result;
    }

       /// <summary>
       /// Unlike the other detailed query, every filter goes into one JSON POST body for the
       /// workshop search, with no local validation and no batching; the warehouse ids are
       /// forwarded as given. The response is read as DTDetailedWorkshopStockOnHandCollection and
       /// returned through the interface-typed result.
       /// </summary>
       public async Task<IResult<IDetailedWorkshopStockOnHandCollection>> GetDetailedWorkshopStockOnHandAsync(
        IEnumerable<int> warehouseIds,
        DateTimeOffset? asAtDate = null,
        IEnumerable<int>? filterLicensePlateIds = null,
        IEnumerable<int>? filterMasterProductIds = null,
        IEnumerable<int>? filterSupplierIds = null,
        bool filterExcludeConsignmentStock = false,
        IEnumerable<int>? filterProductGroupIds = null,
        IEnumerable<int>? filterSupplierProductIds = null,
        IEnumerable<int>? filterPickPutUomIds = null,
        IEnumerable<int>? filterHandlingUomIds = null,
        IEnumerable<int>? filterHandlingUnitTypeIds = null,
        IEnumerable<string>? filterBatches = null,
        IEnumerable<string>? filterSerials = null,
        IEnumerable<DateRequirementType>? filterDateRequirementTypes = null,
        IEnumerable<DateTime>? filterDateRequirements = null,
        bool filterIncludeQuarantinedStock = true,
        CancellationToken cancelToken = default
    )
    {
        IResult<DTDetailedWorkshopStockOnHandCollection>? result = null;

        try
        {
            var client = _httpClientFactory.CreateClient();
            var endpoint = _GET_WORKSHOP_DETAILED_STOCK_ENDPOINT;

            // The body property names drop the filter prefix, and the two uom filters map to
            // PickPutProductUomIds and HandlingProductUomIds.
            var response = await client.PostAsJsonAsync(endpoint, new DTDetailedWorkshopStockOnHandRequest()
                    {
                        WarehouseIds = warehouseIds,
                        AsAtDate = asAtDate,
                        LicensePlateIds = filterLicensePlateIds,
                        MasterProductIds = filterMasterProductIds,
                        SupplierIds = filterSupplierIds,
                        ExcludeConsignmentStock = filterExcludeConsignmentStock,
                        ProductGroupIds = filterProductGroupIds,
                        SupplierProductIds = filterSupplierProductIds,
                        PickPutProductUomIds = filterPickPutUomIds,
                        HandlingProductUomIds = filterHandlingUomIds,
                        HandlingUnitTypeIds = filterHandlingUnitTypeIds,
                        Batches = filterBatches,
                        Serials = filterSerials,
                        DateRequirementTypes = filterDateRequirementTypes,
                        DateRequirements = filterDateRequirements,
                        IncludeQuarantinedStock = filterIncludeQuarantinedStock
                    }, cancelToken)
                .ConfigureAwait(false);
            result = await response.ToResultAsync<DTDetailedWorkshopStockOnHandCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // There is no cancellation handler, so a cancelled call here is logged and returned as
            // a failure.
            result = DTResult<DTDetailedWorkshopStockOnHandCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetDetailedWorkshopStockOnHandAsync));
        }

        return result;
    }
    
    /// <summary>
    /// Builds and sends one GET for detailed stock on hand. At least one positive warehouse id is
    /// required. Every other filter is added only when it has a value or at least one element, so
    /// an omitted filter leaves its key out of the query string entirely.
    /// </summary>
    private async Task<IResult<DTDetailedStockOnHandCollection>>
        GetDetailedStockOnHandInternalAsync(
        IEnumerable<int> warehouseIds,
        IEnumerable<int>? licensePlateIds,
        DateTimeOffset? asAtDate = null,
        IEnumerable<int>? accountOwnerIds = null,
        int? accountOwnerRecordTypeId = null,
        IEnumerable<int>? productGroupIds = null,
        IEnumerable<int>? productIds = null,
        IEnumerable<int>? pickPutUomIds = null,
        IEnumerable<int>? handlingUomIds = null,
        IEnumerable<int>? handlingUnitTypeIds = null,
        IEnumerable<string>? batches = null,
        IEnumerable<string>? serials = null,
        IEnumerable<string>? ssccs = null,
        IEnumerable<DateRequirementType>? dateRequirementTypes = null,
        IEnumerable<DateTime>? dateRequirements = null,
        bool includeQuarantineStock = true,
        CancellationToken cancelToken = default
    )
    {
        IResult<DTDetailedStockOnHandCollection> result;

        try
        {
            // This runs once per batch, so the same failure message appears in every batch result
            // and the caller concatenates them.
            if (warehouseIds == null || !warehouseIds.Any(x => x > 0))
            {
                result = DTResult<DTDetailedStockOnHandCollection>
                    .Fail("No valid warehouse Ids were provided.");
            }
            else
            {
                // Parameters are validated - proceed with the request
                var client = _httpClientFactory.CreateClient();
                var queryParams = new System.Collections.Specialized.NameValueCollection();
                queryParams.AddRange("warehouseId", warehouseIds);

                if (licensePlateIds?.Any() ?? false)
                    queryParams.AddRange("licensePlateId", licensePlateIds);
                // "o" is the round-trip format; it keeps the offset and fractional seconds, so the
                // server can parse back the exact instant.
                if (asAtDate.HasValue)
                    queryParams.Add("asAtDate", asAtDate.Value.ToString("o")); // ISO 8601 format
                if (accountOwnerIds?.Any() ?? false)
                    queryParams.AddRange("accountOwnerId", accountOwnerIds);  
                // HasValue has already ruled out null, so ToString on the nullable yields the
                // number's digits.
                if (accountOwnerRecordTypeId.HasValue)
                    queryParams.Add("accountOwnerRecordTypeId", accountOwnerRecordTypeId.ToString());
                if (productGroupIds?.Any() ?? false)
                    queryParams.AddRange("productGroupId", productGroupIds);
                if (productIds?.Any() ?? false)
                    queryParams.AddRange("productId", productIds);
                if (pickPutUomIds?.Any() ?? false)
                    queryParams.AddRange("pickPutUomId", pickPutUomIds);
                if (handlingUomIds?.Any() ?? false)
                    queryParams.AddRange("handlingUomId", handlingUomIds);
                if (handlingUnitTypeIds?.Any() ?? false)
                    queryParams.AddRange("handlingUnitTypeId", handlingUnitTypeIds);
                if (batches?.Any() ?? false)
                    queryParams.AddRange("batch", batches);
                if (serials?.Any() ?? false)
                    queryParams.AddRange("serial", serials);
                if (ssccs?.Any() ?? false)
                    queryParams.AddRange("sscc", ssccs);
                if (dateRequirementTypes?.Any() ?? false)
                    queryParams.AddRange("dateRequirementType", dateRequirementTypes);
                if (dateRequirements?.Any() ?? false)
                    queryParams.AddRange("dateRequirement", dateRequirements
                        .Select(d => d.ToString("o"))); // ISO 8601 format
                // Only the non-default value is sent; true is expressed by leaving the parameter
                // out.
                if (!includeQuarantineStock)
                    queryParams.Add("includeQuarantineStock", "false");

                var endpoint = $"{_PRODUCT_DETAILED_SOH_CONSOLIDATED_ENDPOINT}?{queryParams.ToQueryString()}";
                var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTDetailedStockOnHandCollection>().ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            // Turning exceptions, cancellation included, into results here means Task.WhenAll in
            // the caller receives results rather than a faulted task.
            result = DTResult<DTDetailedStockOnHandCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetDetailedStockOnHandInternalAsync));
        }
        
        return result;
    }

    /// <summary>
    /// The storage bin id is required and must be positive. The license plate id is optional, but
    /// when present it must be positive too. The bin check runs first.
    /// </summary>
    public async Task<IResult<DTStockOnHandForAdjustmentCollection>> GetStockOnHandForAdjustmentAsync(int storageBinId, int? licensePlateId, CancellationToken cancelToken = default)
    {
        IResult<DTStockOnHandForAdjustmentCollection>? result;

        try
        {
            if (storageBinId <= 0)
            {
                result = DTResult<DTStockOnHandForAdjustmentCollection>.Fail("No Storage Bin Id has been specified");
            }
            else if (licensePlateId is <= 0)
            {
                // The pattern "is <= 0" does not match null, so a missing license plate id passes;
                // only zero or negative values are rejected.
                result = DTResult<DTStockOnHandForAdjustmentCollection>.Fail("licensePlateId must be greater than 0");
            }
            else
            {
                var client = _httpClientFactory.CreateClient();
                // ParseQueryString("") returns a collection whose ToString renders URL-encoded
                // name=value pairs, which the interpolation below relies on. For example,
                // storageBinId 12 with licensePlateId 7 yields
                // "stock/adjustment?storageBinId=12&licensePlateId=7".
                var queryParams = System.Web.HttpUtility.ParseQueryString("");
                queryParams.Add("storageBinId", storageBinId.ToString());
                if (licensePlateId.HasValue)
                    queryParams.Add("licensePlateId", licensePlateId.Value.ToString());
                var endpoint = $"{_ADJUSTMENT_SOH_ENDPOINT}?{queryParams}";

                var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTStockOnHandForAdjustmentCollection>().ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // Caller-token cancellation gives a successful, empty collection instead of an error.
            result = DTResult<DTStockOnHandForAdjustmentCollection>.Succeed(new DTStockOnHandForAdjustmentCollection());
        }
        catch (Exception ex)
        {
            result = DTResult<DTStockOnHandForAdjustmentCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetStockOnHandForAdjustmentAsync));
        }

        return result;
    }

    /// <summary>
    /// Sends the adjustments as a JSON body with PATCH to the base stock route. There is no local
    /// validation and no cancellation token, and the result carries only success or errors, not
    /// data.
    /// </summary>
    public async Task<IResult> AdjustStockAsync(IEnumerable<DTStockToAdjust> stockToAdjust)
    {
        IResult? result;

        try
        {
            var client = _httpClientFactory.CreateClient();

            var content = JsonContent.Create(new DTAdjustStockRequest { StockToAdjust = stockToAdjust });
            // The PATCH method is built from its verb string and sent with SendAsync, so the body
            // set here goes with the request.
            var httpRequest = new HttpRequestMessage(new HttpMethod("PATCH"),_ADJUST_STOCK_ENDPOINT) {Content = content};

            var response = await client.SendAsync(httpRequest).ConfigureAwait(false);
            result = await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            result = DTResult.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(AdjustStockAsync));
        }

        return result;
    }

    /// <summary>
    /// The search object must contain at least one positive warehouse id, and the whole object is
    /// then posted as JSON. A null stockSearch throws on the property access and comes back as a
    /// failed result through the general handler.
    /// </summary>
    public async Task<IResult<DTStockSearchResult>> SearchStockAsync(DTStockSearch stockSearch, CancellationToken cancelToken = default)
    {
        IResult<DTStockSearchResult>? result;

        try
        {
            if (stockSearch.WarehouseIds == null || !stockSearch.WarehouseIds.Any(x => x > 0))
            {
                result = DTResult<DTStockSearchResult>.Fail("No valid warehouse Ids were provided.");
            }
            else
            {
                var client = _httpClientFactory.CreateClient();

                // The OperationCanceledException handler below catches both the caller's
                // cancellation and cancellation coming from inside HttpClient, such as a timeout.
                var content = await client.PostAsJsonAsync(_STOCK_SEARCH_ENDPOINT, stockSearch, cancelToken).ConfigureAwait(false);
                result = await content.ToResultAsync<DTStockSearchResult>().ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException ex)
        {
            // Unlike the read methods that return an empty success on cancellation, here every
            // cancellation becomes a logged failure carrying its message.
            result = DTResult<DTStockSearchResult>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(SearchStockAsync));
        }
        catch (Exception ex)
        {
            result = DTResult<DTStockSearchResult>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(SearchStockAsync));
        }

        return result;
    }

    /// <summary>
    /// Posts the relocation request as given, without local checks or a cancellation token, and
    /// returns a result with no data.
    /// </summary>
    public async Task<IResult> RelocateStockAsync(DTRelocateStockRequest relocateStockRequest)
    {
        IResult? result;

        try
        {
            var client = _httpClientFactory.CreateClient();

            var content = await client.PostAsJsonAsync(_RELOCATE_STOCK_ENDPOINT, relocateStockRequest).ConfigureAwait(false);
            result = await content.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            result = DTResult.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(RelocateStockAsync));
        }

        return result;
    }

    /// <summary>
    /// The product id is checked before the warehouse id, so when both are invalid only the product
    /// message is returned. All other criteria go unvalidated into the POST body, with the quantity
    /// thresholds and the replenishment flag always included.
    /// </summary>
    public async Task<IResult<DTPickAllocationStockLocations>> GetAllocatableStockAsync(
        int productId,
        int warehouseId,
        string? batch,
        string? serial,
        DateTime? dateRequirement,
        string? thirdPartyReference,
        int? receiverId,
        DateTime? deliveryDate,
        IEnumerable<int>? pickedLicensePlateIds,
        int? baseQuantityToAllocate,
        int minimumBaseQuantity,
        int minimumAvailableBaseQuantity,
        bool includeReplenishments,
        CancellationToken cancelToken = default
    )
    {
        IResult<DTPickAllocationStockLocations>? result;

        try
        {
            if (productId <= 0)
            {
                result = DTResult<DTPickAllocationStockLocations>.Fail("No Product Id has been specified");
            }
            else if (warehouseId <= 0)
            {
                result = DTResult<DTPickAllocationStockLocations>.Fail("No Warehouse Id has been specified");
            }
            else
            {
                var client = _httpClientFactory.CreateClient();
                var endpoint = "stock/get-allocatable";
                // pickedLicensePlateIds?.ToArray() copies the sequence into an array, so the
                // request body holds a fixed snapshot; a null sequence stays null.
                var response = await client.PostAsJsonAsync(endpoint, new DTGetAllocatableStockRequest
                {
                    ProductId = productId,
                    WarehouseId = warehouseId,
                    Batch = batch,
                    Serial = serial,
                    DateRequirement = dateRequirement,
                    ThirdPartyReference = thirdPartyReference,
                    ReceiverId = receiverId,
                    DeliveryDate = deliveryDate,
                    PickedLicensePlateIds = pickedLicensePlateIds?.ToArray(),
                    BaseQuantityToAllocate = baseQuantityToAllocate,
                    MinimumBaseQuantity = minimumBaseQuantity,
                    MinimumAvailableBaseQuantity = minimumAvailableBaseQuantity,
                    IncludeReplenishments = includeReplenishments
                },cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTPickAllocationStockLocations>().ConfigureAwait(false);
            }

        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // Caller-token cancellation gives a successful, empty set of allocation locations.
            result = DTResult<DTPickAllocationStockLocations>
                .Succeed(new DTPickAllocationStockLocations());
        }
        catch (Exception ex)
        {
            result = DTResult<DTPickAllocationStockLocations>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetAllocatableStockAsync));
        }

        return result;
    }

    /// <summary>
    /// All four arguments are checked, and each failing rule adds its own message, so an empty
    /// serial with warehouse 0 returns two errors. Validation failures are not logged. A GET is
    /// sent only when the list stays empty.
    /// </summary>
    public async Task<IResult<DTSerialExists>> SerialExistsAsync(string serial, int warehouseId, int accountOwnerId, int accountOwnerRecordTypeId, CancellationToken cancelToken = default)
    {
        IResult<DTSerialExists>? result;

        try
        {
            List<string> validationErrors = [];

            if (string.IsNullOrWhiteSpace(serial))
            {
                validationErrors.Add("Serial is required");
            }
            if (warehouseId <= 0)
            {
                validationErrors.Add("No Warehouse Id has been specified");
            }
            if (accountOwnerId <= 0)
            {
                validationErrors.Add("Account Owner Id is required");
            }
            if (accountOwnerRecordTypeId <= 0)
            {
                validationErrors.Add("Account Owner Record Type Id is required");
            }

            if (!validationErrors.Any())
            {
                var client = _httpClientFactory.CreateClient();
                // The collection initializer calls Add for each pair, with the ints converted to
                // strings first.
                var queryParams = new System.Collections.Specialized.NameValueCollection
                {
                    { "serial", serial },
                    { "warehouseId", warehouseId.ToString() },
                    { "accountOwnerId", accountOwnerId.ToString() },
                    { "accountOwnerRecordTypeId", accountOwnerRecordTypeId.ToString() }
                };

                var endpoint = $"stock/serial-exists?{queryParams.ToQueryString()}";
               var response = await client
                   .GetAsync(endpoint, cancelToken)
                   .ConfigureAwait(false);

               result = await response.ToResultAsync<DTSerialExists>().ConfigureAwait(false);
            }
            else
            {
               result = DTResult<DTSerialExists>.Fail(validationErrors);
            }
        }
        catch (Exception ex)
        {
            // There is no cancellation handler, so cancellation is returned as a logged failure.
            result = DTResult<DTSerialExists>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(SerialExistsAsync));
        }

        return result;
    }

    /// <summary>
    /// Its warehouse rule is stricter than the other queries: the list must be non-empty and every
    /// id positive, so [5, 0] is rejected here, though GetReplenishmentLicensePlatesAsync would
    /// accept it. Optional filters are added only when they are set.
    /// </summary>
    public async Task<IResult<DTStockOnHandSummaryCollection>> GetStockOnHandSummaryAsync(
        IEnumerable<int> warehouseIds,
        int? productId = null,
        int? debtorId = null,
        int? creditorId = null,
        int? productGroupId = null,
        string? batch = null,
        DateRequirementType? dateRequirementType = null,
        DateTime? dateRequirement = null,
        bool includeQuarantined = false,
        CancellationToken cancelToken = default)
    {
        IResult<DTStockOnHandSummaryCollection> result;

        try
        {
            // For a null list, warehouseIds?.Any() is null, and null != true, so the call fails
            // before All is reached.
            if (warehouseIds?.Any() != true || !warehouseIds.All(w => w > 0))
            {
                result = DTResult<DTStockOnHandSummaryCollection>.Fail("A valid Warehouse Id is required");
            }
            else
            {
                var client = _httpClientFactory.CreateClient();

                var queryParams = new System.Collections.Specialized.NameValueCollection();
                if (productId.HasValue)
                    queryParams.Add("productId", productId.Value.ToString());
                // Each warehouse id is added under the same key; NameValueCollection keeps
                // repeated values for one key instead of overwriting them.
                foreach (int warehouseId in warehouseIds)
                    queryParams.Add("warehouseId", warehouseId.ToString());
                if (debtorId.HasValue)
                    queryParams.Add("debtorId", debtorId.Value.ToString());
                if (creditorId.HasValue)
                    queryParams.Add("creditorId", creditorId.Value.ToString());
                if (productGroupId.HasValue)
                    queryParams.Add("productGroupId", productGroupId.Value.ToString());
                // A batch that is empty or only whitespace is treated as absent.
                if (!string.IsNullOrWhiteSpace(batch))
                    queryParams.Add("batch", batch);
                // The enum is sent as its integer value; a member whose underlying value is 2 goes
                // out as "2".
                if (dateRequirementType.HasValue)
                    queryParams.Add("dateRequirementType", ((int)dateRequirementType.Value).ToString());
                if (dateRequirement.HasValue)
                    queryParams.Add("dateRequirement", dateRequirement.Value.ToString("O"));
                // Sent only when true, and bool.ToString gives "True", so the parameter reads
                // includeQuarantined=True.
                if (includeQuarantined)
                    queryParams.Add("includeQuarantined", includeQuarantined.ToString());

                var requestUri = $"{_GET_STOCK_SUMMARY}?{queryParams.ToQueryString()}";
                var response = await client.GetAsync(requestUri, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTStockOnHandSummaryCollection>().ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            result = DTResult<DTStockOnHandSummaryCollection>.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(StockService), nameof(GetStockOnHandSummaryAsync));
        }

        return result;
    }

    /// <summary>
    /// Turns a search object into a query string. Each warehouse id becomes a repeated warehouseIds
    /// entry, followed by the scalar criteria in a fixed order. Any criterion whose string form is
    /// null, empty or whitespace is skipped.
    /// </summary>
    private string GetParametersForStockSearch(DTStockSearch stockSearch)
    {
        var queryParams = new System.Collections.Specialized.NameValueCollection();

        if (stockSearch.WarehouseIds.Any())
        {
            foreach (var warehouseId in stockSearch.WarehouseIds)
            {
                queryParams.Add("warehouseIds", warehouseId.ToString());
            }
        }

        // Anonymous key/value pairs let one filtered loop handle every criterion. Numeric fields
        // are converted with ToString first, so whether they are included depends on that string
        // being non-blank.
        var properties = new[]
        {
                new { Key = "barcode", Value = stockSearch.Barcode},
                new { Key = "productCode", Value = stockSearch.ProductCode},
                new { Key = "productId", Value = stockSearch.ProductId.ToString()},
                new { Key = "sscc", Value = stockSearch.Sscc},
                new { Key = "serial", Value = stockSearch.Serial},
                new { Key = "batch", Value = stockSearch.Batch},
                new { Key = "gtin8", Value = stockSearch.Gtin8},
                new { Key = "gtin13", Value = stockSearch.Gtin13},
                new { Key = "gtin14", Value = stockSearch.Gtin14},
                new { Key = "accountOwnerId", Value = stockSearch.AccountOwnerId.ToString()},
                new { Key = "accountOwnerRecordId", Value = stockSearch.AccountOwnerRecordTypeId.ToString()}
        };

        foreach (var property in properties.Where(p => !string.IsNullOrWhiteSpace(p.Value)))
        {   
            queryParams.Add(property.Key, property.Value);
        }

        return queryParams.ToQueryString();
    }

    /// <summary>
    /// A non-positive id is rejected before any request, with a message that echoes it (0 gives
    /// "...provided (0)..."), and the method returns at once.
    /// </summary>
    public async Task<IResult<IEnumerable<DTLicensePlateReplenishmentSettings>>> GetLicensePlateReplenishmentSettingsAsync(int licensePlateId, CancellationToken cancelToken)
    {
        IResult<IEnumerable<DTLicensePlateReplenishmentSettings>> result;

        try
        {
            if (licensePlateId <= 0)
            {
                result = DTResult<IEnumerable<DTLicensePlateReplenishmentSettings>>.Fail(
                    $"An invalid License Plate Id was provided ({licensePlateId}). An Id must be greater than 0.");
                
                return result;
            }

            var client = _httpClientFactory.CreateClient();
            var endpoint = string.Format(_LICENSE_PLATE_REPLENISHMENT_SETTINGS_ENDPOINT, licensePlateId);
            var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);

            // The response body is read as a sequence of settings rather than a wrapper DTO.
            result = await response.ToResultAsync<IEnumerable<DTLicensePlateReplenishmentSettings>>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            result = DTResult<IEnumerable<DTLicensePlateReplenishmentSettings>>.Fail(ex.Message);

            _logger.LogError(ex, $"Exception in {{class}}.{{method}}",
                nameof(StockService), nameof(GetLicensePlateReplenishmentSettingsAsync));
        }

        return result;
    }

    /// <summary>
    /// PUTs the whole settings object as JSON to the license plate route, taking the path id from
    /// the object itself so the path and the body name the same plate. There is no local validation
    /// and no cancellation token.
    /// </summary>
    public async Task<IResult> UpdateLicensePlatesReplenishmentSettingsAsync(
        DTUpdateLicensePlateReplenishmentSettings licensePlateReplenishmentSettings,
        string requestedBy)
    {
        IResult? result;

        try
        {
            var client = _httpClientFactory.CreateClient();
            var endpoint = string.Format(_LICENSE_PLATE_REPLENISHMENT_SETTINGS_ENDPOINT, licensePlateReplenishmentSettings.LicensePlateId);

            var content = await client.PutAsJsonAsync(endpoint, licensePlateReplenishmentSettings).ConfigureAwait(false);
            result = await content.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            result = DTResult.Fail(ex.Message);

            _logger.LogError(ex, $"Exception in {{class}}.{{method}}",
                nameof(StockService), nameof(UpdateLicensePlatesReplenishmentSettingsAsync));
        }

        return result;
    }

    /// <summary>
    /// The storage bin id must be positive; otherwise the call fails without logging and without a
    /// request.
    /// </summary>
    public async Task<IResult<DTRelocationStock>> GetRelocationSohConsolidatedAsync(int storageBinId, CancellationToken cancelToken = default)
    {
        IResult<DTRelocationStock>? result;

        try
        {
            if (storageBinId > 0)
            {
                var client = _httpClientFactory.CreateClient();
                var endpoint = string.Format(_RELOCATION_SOH_ENDPOINT, storageBinId);
                var response = await client.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTRelocationStock>().ConfigureAwait(false);
            }
            else
            {
                result = DTResult<DTRelocationStock>.Fail("storageBinId is required");
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // The empty success also initialises RelocationStock, so the consumer of a cancelled
            // call gets an empty collection rather than null.
            result = DTResult<DTRelocationStock>.Succeed(new DTRelocationStock
            {
                RelocationStock = new()
            });
        }
        catch (Exception ex)
        {
            result = DTResult<DTRelocationStock>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetRelocationSohConsolidatedAsync));
        }

        return result;
    }

    /// <summary>
    /// Validation collects up to two errors: the id list must be non-null, non-empty and all
    /// positive, and the reason must not be blank. Invalid input is logged as a warning, not an
    /// error.
    /// </summary>
    public async Task<IResult> UnlockStockAsync(IEnumerable<int> licensePlateIds, string description)
    {
        IResult? result;

        try
        {
            List<string> errors = [];

            if (licensePlateIds == null || !licensePlateIds.Any() || licensePlateIds.Any(id => id <= 0))
            {
                errors.Add("Invalid License Plate IDs were provided.");
            }

            if (string.IsNullOrWhiteSpace(description))
            {
                errors.Add("An unlock reason must be provided.");
            }

            if (!errors.Any())
            {
                var client = _httpClientFactory.CreateClient();
                // HttpClient.DeleteAsync takes no content, so the DELETE request carrying the JSON
                // unlock body is built by hand and sent with SendAsync.
                var request = new HttpRequestMessage(HttpMethod.Delete, "stock/locks")
                {
                    Content = JsonContent.Create(new DTUnlockStockRequest
                    {
                        LicensePlateIds = licensePlateIds,
                        Description = description
                    })
                };

                var response = await client.SendAsync(request).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            else
            {
                result = DTResult.Fail(errors);

                _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}",
                    nameof(StockService), nameof(UnlockStockAsync), errors);
            }
        }
        catch (Exception ex)
        {
            result = DTResult.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(UnlockStockAsync));
        }

        return result;
    }

    /// <summary>
    /// The storage bin id must be positive and is placed into the query by interpolation, so 9
    /// requests "stock/measured?storageBinId=9". Invalid input is logged as a warning.
    /// </summary>
    public async Task<IResult<DTMeasuredStock>> GetMeasuredStockByBinAsync(int storageBinId, CancellationToken cancelToken = default)
    {
        IResult<DTMeasuredStock>? result;

        try
        {
            if (storageBinId <= 0)
            {
                result = DTResult<DTMeasuredStock>.Fail("An invalid Storage Bin ID was provided.");

                _logger.LogWarning("{class}.{method} An invalid Storage Bin ID.",
                    nameof(StockService), nameof(GetMeasuredStockByBinAsync));
            }
            else
            {
                var client = _httpClientFactory.CreateClient();
                var response = await client.GetAsync(
                    $"stock/measured?storageBinId={storageBinId}", cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTMeasuredStock>().ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            result = DTResult<DTMeasuredStock>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(GetMeasuredStockByBinAsync));
        }

        return result;
    }

    /// <summary>
    /// Wraps the one plate into the single-element LicensePlatesToSplit array the request type
    /// expects. The quantity and the new plate number are not checked locally, and there is no
    /// cancellation token.
    /// </summary>
    public async Task<IResult<ISplitLicensePlateCollection>> SplitStockAsync(
        int licensePlateId,
        int baseQuantity,
        string splitLicensePlateNumber)
    {
        IResult<ISplitLicensePlateCollection>? result;

        try
        {
            var client = _httpClientFactory.CreateClient();

            const string url = "stock/split";
            var request = new DTSplitStockRequest
            {
                LicensePlatesToSplit = new[]
                {
                    new DTLicensePlateToSplit
                    {
                        LicensePlateId = licensePlateId,
                        BaseQuantity = baseQuantity,
                        SplitLicensePlateNumber = splitLicensePlateNumber,
                    }
                }
            };
            var response = await client.PostAsJsonAsync(url, request).ConfigureAwait(false);
            
            // The response is deserialised as the concrete DTSplitLicensePlateCollection and
            // returned through the interface-typed result.
            result = await response.ToResultAsync<DTSplitLicensePlateCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // The failure is built directly with the interface type, so callers see the same
            // result type whether or not the request succeeded.
            result = DTResult<ISplitLicensePlateCollection>.Fail(ex.Message);

            _logger.LogError(ex, "Exception in {class}.{method}",
                nameof(StockService), nameof(SplitStockAsync));
        }

        return result;
    }
}
