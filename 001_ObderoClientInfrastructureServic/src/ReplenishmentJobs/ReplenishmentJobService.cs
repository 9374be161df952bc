/*
 * A client-side wrapper over the ERP replenishment-job HTTP API that covers search, number
 * reservation, creation, deletion, adding source license plates, confirmation, allocatable-stock
 * lookup and fetch by id. Each method checks the ids it validates, takes a fresh named client from
 * the factory, sends a request built from the DT classes and turns the HttpResponseMessage into an
 * IResult via the ToResultAsync extension. Validation failures and any caught exception come back
 * as a failed result, not as a thrown exception. The class holds only the factory and logger, so
 * calls share no other state and need no order.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.AddSourceLicensePlates;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.ConfirmReplenishmentJob;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.CreateReplenishmentJob;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.GetAllocatableStock;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.SearchReplenishmentJobs;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs
{
    internal sealed class ReplenishmentJobService : IReplenishmentJobService
    {
        /// <summary>
        /// Clients are created per call from the factory rather than stored, so this field is the
        /// only HTTP-related state the service keeps.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<ReplenishmentJobService> _logger;

        /// <summary>
        /// Relative paths like this resolve against the base address of the named authenticated
        /// client.
        /// </summary>
        private const string _REPLENISHMENT_JOBS_ENDPOINT = "replenishment-jobs";
        private const string _RESERVE_REPLENISHMENT_JOBS_ENDPOINT = "replenishment-jobs/reserve-number";

        /// <summary>
        /// Resolves both dependencies from the container at construction, and GetRequiredService
        /// throws if either is unregistered; that happens outside any try block here.
        /// </summary>
        public ReplenishmentJobService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<ReplenishmentJobService>>();
        }

        /// <summary>
        /// Every filter defaults to null, so a call with no arguments posts a body whose fields are
        /// all null. The token reaches only the POST, not ToResultAsync. Because the catch takes
        /// every Exception, a cancellation turns into a failed result carrying the exception
        /// message instead of propagating.
        /// </summary>
        public async Task<IResult<DTDetailedReplenishmentJobCollection>> SearchReplenishmentJobsAsync(IReadOnlyCollection<int> storageBinIds = null, IReadOnlyCollection<int> productIds = null, IReadOnlyCollection<int> warehouseIds = null, IReadOnlyCollection<int> accountOwnerIds = null, DateTimeOffset? fromMovementDate = null, DateTimeOffset? toMovementDate = null, IReadOnlyCollection<ReplenishmentJobStatus> statuses = null, CancellationToken cancellationToken = default)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var req = new DTSearchReplenishmentJobsRequest()
                {
                    StorageBinIds = storageBinIds,
                    ProductIds = productIds,
                    WarehouseIds = warehouseIds,
                    AccountOwnerIds = accountOwnerIds,
                    FromMovementDate = fromMovementDate,
                    ToMovementDate = toMovementDate,
                    Statuses = statuses
                };
                // The search path is written as a literal, not built from the endpoint constant.
                var response = await httpClient.PostAsJsonAsync("replenishment-jobs/search", req, cancellationToken).ConfigureAwait(false);

                return await response.ToResultAsync<DTDetailedReplenishmentJobCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(SearchReplenishmentJobsAsync));
                return DTResult<DTDetailedReplenishmentJobCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Rejects a non-positive warehouse id before any HTTP work. For example, 0 logs a warning
        /// and returns a failure whose message includes "(0)". This method takes no cancellation
        /// token.
        /// </summary>
        public async Task<IResult<DTReserveReplenishmentNumberResponse>> ReserveReplenishmentNumberAsync(int warehouseId)
        {
            try
            {
                if (warehouseId <= 0)
                {
                    _logger.LogWarning("{class}.{method}: An invalid Warehouse Id was provided ({id}). If provided, it must be greater than 0.", nameof(ReplenishmentJobService), nameof(ReserveReplenishmentNumberAsync), warehouseId);
                    return DTResult<DTReserveReplenishmentNumberResponse>.Fail($"An invalid Warehouse Id was provided ({warehouseId}). If provided, it must be greater than 0.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // The id is sent in the query string under the key "id" instead of in a body, so
                // the POST below carries null content.
                var queryStrings = new NameValueCollection() { { "id", warehouseId.ToString() } };
                var url = $"{_RESERVE_REPLENISHMENT_JOBS_ENDPOINT}?{queryStrings.ToQueryString()}";
                // ConfigureAwait(false) on each await means continuations do not return to a
                // captured synchronization context.
                var response = await httpClient.PostAsync(url, null).ConfigureAwait(false);

                return await response.ToResultAsync<DTReserveReplenishmentNumberResponse>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(ReserveReplenishmentNumberAsync));
                return DTResult<DTReserveReplenishmentNumberResponse>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// None of the ids are validated here; every argument goes straight into the request body,
        /// and there is no cancellation token.
        /// </summary>
        public async Task<IResult<DTCreatedReplenishmentJob>> CreateReplenishmentJobAsync(int accountOwnerId, int accountOwnerRecordTypeId, int productId, int targetCapacityBaseQuantity, int targetCapacityProductUomId, int storageBinId, int warehouseId, DateTime movementDate)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                // Force DateTime to be interpreted as UTC
                movementDate = DateTime.SpecifyKind(movementDate, DateTimeKind.Utc);

                var request = new DTCreateReplenishmentJobRequest()
                {
                    AccountOwnerId = accountOwnerId,
                    AccountOwnerRecordTypeId = accountOwnerRecordTypeId,
                    ProductId = productId,
                    TargetCapacityBaseQuantity = targetCapacityBaseQuantity,
                    TargetCapacityProductUomId = targetCapacityProductUomId,
                    StorageBinId = storageBinId,
                    WarehouseId = warehouseId,
                    MovementDate = movementDate
                };

                var response = await httpClient.PostAsJsonAsync(_REPLENISHMENT_JOBS_ENDPOINT, request).ConfigureAwait(false);

                return await response.ToResultAsync<DTCreatedReplenishmentJob>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(CreateReplenishmentJobAsync));
                return DTResult<DTCreatedReplenishmentJob>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Rejects a non-positive id before sending anything, then issues a DELETE to the job's
        /// path and returns a non-generic result.
        /// </summary>
        public async Task<IResult> DeleteReplenishmentJobAsync(int replenishmentJobId)
        {
            try
            {
                if (replenishmentJobId <= 0)
                {
                    _logger.LogWarning("{service}.{method}: The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.", nameof(ReplenishmentJobService), nameof(DeleteReplenishmentJobAsync), replenishmentJobId);
                    return DTResult.Fail($"The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // For example, id 42 gives "replenishment-jobs/42".
                var uri = $"{_REPLENISHMENT_JOBS_ENDPOINT}/{replenishmentJobId}";
                var httpResponse = await httpClient.DeleteAsync(uri).ConfigureAwait(false);

                return await httpResponse.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(DeleteReplenishmentJobAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Checks both inputs before returning, so a call with id 0 and an empty list yields one
        /// failure carrying two messages. These failures are logged at Error level, while
        /// ReserveReplenishmentNumberAsync logs its invalid-id case as a warning.
        /// </summary>
        public async Task<IResult> AddSourceLicensePlatesAsync(int replenishmentJobId, IEnumerable<int> licensePlateIds)
        {
            try
            {
                var validationErrors = new List<string>();

                if (replenishmentJobId <= 0)
                {
                    validationErrors.Add($"The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.");
                    _logger.LogError("{service}.{method}: The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.", nameof(ReplenishmentJobService), nameof(AddSourceLicensePlatesAsync), replenishmentJobId);
                }
                // The null test comes first so that Any() is never called on null. A non-null
                // sequence is enumerated here and again when the request body is serialized.
                if (licensePlateIds is null || !licensePlateIds.Any())
                {
                    validationErrors.Add("Invalid License Plate IDs were provided to be added as a source to a Replenishment Job.");
                    // The null or empty sequence itself is passed as a structured log argument.
                    _logger.LogError("{service}.{method}: Invalid license plate IDs were provided. {licensePlateIds}.", nameof(ReplenishmentJobService), nameof(AddSourceLicensePlatesAsync), licensePlateIds);
                }
                if (validationErrors.Any())
                {
                    return DTResult.Fail(validationErrors);
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // For example, job 7 posts to "replenishment-jobs/7/source-license-plates".
                var uri = $"{_REPLENISHMENT_JOBS_ENDPOINT}/{replenishmentJobId}/source-license-plates";
                var req = new DTAddSourceLicensePlatesToReplenishmentJobRequest()
                {
                    LicensePlateIds = licensePlateIds
                };
                var httpResponse = await httpClient.PostAsJsonAsync(uri, req).ConfigureAwait(false);

                return await httpResponse.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(AddSourceLicensePlatesAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Only the job id is validated, so the error list holds at most one entry. The license
        /// plate id is sent as given, including zero or negative values.
        /// </summary>
        public async Task<IResult> ConfirmReplenishmentJobAsync(int replenishmentJobId, int licensePlateId)
        {
            try
            {
                var validationErrors = new List<string>();

                if (replenishmentJobId <= 0)
                {
                    validationErrors.Add($"The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.");
                    _logger.LogError("{service}.{method}: The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.", nameof(ReplenishmentJobService), nameof(ConfirmReplenishmentJobAsync), replenishmentJobId);
                }
                if (validationErrors.Any())
                {
                    return DTResult.Fail(validationErrors);
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // For example, job 7 posts its body to "replenishment-jobs/7/confirm".
                var uri = $"{_REPLENISHMENT_JOBS_ENDPOINT}/{replenishmentJobId}/confirm";
                var req = new DTConfirmReplenishmentJobRequest()
                {
                    LicensePlateId = licensePlateId
                };
                var httpResponse = await httpClient.PostAsJsonAsync(uri, req).ConfigureAwait(false);

                return await httpResponse.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(ConfirmReplenishmentJobAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// The cancellation token is passed to the HTTP call, so cancelling stops the request.
        /// </summary>
        public async Task<IResult<DTAllocatableStockCollection>> GetAllocatableStockAsync(int replenishmentJobId, CancellationToken cancelToken = default)
        {
            try
            {
                // A non-positive id returns a failure naming that id without creating a client,
                // and it is logged at Error level.
                if (replenishmentJobId <= 0)
                {
                    _logger.LogError("{service}.{method}: The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.", nameof(ReplenishmentJobService), nameof(GetAllocatableStockAsync), replenishmentJobId);
                    return DTResult<DTAllocatableStockCollection>.Fail($"The provided Replenishment Job Id is invalid ({replenishmentJobId}). It must be greater than 0.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // The path is a literal string, not built from the endpoint constant, and the
                // token goes only to this GET, not to ToResultAsync.
                var httpResponse = await httpClient.GetAsync($"replenishment-jobs/{replenishmentJobId}/allocatable-stock", cancelToken).ConfigureAwait(false);

                return await httpResponse.ToResultAsync<DTAllocatableStockCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(GetAllocatableStockAsync));
                return DTResult<DTAllocatableStockCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// The cancellation token is passed to the HTTP call. Unlike the other
        /// methods, the failure message here omits the invalid id, which only appears in the log.
        /// </summary>
        public async Task<IResult<DTDetailedReplenishmentJob>> GetReplenishmentJobByIdAsync(int replenishmentJobId, CancellationToken cancelToken = default)
        {
            try
            {
                if (replenishmentJobId <= 0)
                {
                    _logger.LogError("{service}.{method}: An invalid Replenishment Job ID was provided whilst loading a Replenishment Job. {replenishmentJobId}", nameof(ReplenishmentJobService), nameof(GetReplenishmentJobByIdAsync), replenishmentJobId);
                    return DTResult<DTDetailedReplenishmentJob>.Fail("An invalid Replenishment Job ID was provided whilst loading a Replenishment Job.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // The same detailed-job type that search returns in its collection is deserialized
                // here for a single job.
                var httpResponse = await httpClient.GetAsync($"replenishment-jobs/{replenishmentJobId}", cancelToken).ConfigureAwait(false);

                return await httpResponse.ToResultAsync<DTDetailedReplenishmentJob>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ReplenishmentJobService), nameof(GetReplenishmentJobByIdAsync));
                return DTResult<DTDetailedReplenishmentJob>.Fail(ex.Message);
            }
        }
    }
}
