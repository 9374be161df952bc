/*
 * Client for container-movement endpoints that searches movements, reads and updates release
 * holds, cancels a movement, and asks the server to refresh wharf data. Routes come from constant
 * templates, or for the search from a query string built with NameValueCollection helpers. Each
 * request goes through the default client from IHttpClientFactory. Replies become typed IResult
 * values through ToResultAsync, and any exception is logged and turned into a DTResult failure
 * carrying its message. Calls share no state beyond the injected logger and factory.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.ContainerMovements.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.ContainerMovements;
using Obdero.ErpShared.Enums.Freight.Wharf;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.ContainerMovements
{
    internal sealed class ContainerMovementService : IContainerMovementService
    {
        private readonly ILogger<ContainerMovementService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Used by cancel as a DELETE; movementId fills the single placeholder, so 15 gives
        /// container-movements/15.
        /// </summary>
        private const string _CONTAINER_MOVEMENTS = "container-movements/{0}";
        private const string _CONTAINER_MOVEMENTS_ENDPOINT = "container-movements";
        /// <summary>
        /// Used for both reading and updating holds; GET reads them and PUT replaces them.
        /// </summary>
        private const string _CONTAINER_MOVEMENTS_HOLDS_ENDPOINT = "container-movements/{0}/holds";
        private const string _CONTAINER_MOVEMENTS_REFRESH_ENDPOINT = "container-movements/{0}/refresh-wharf-data";

        public ContainerMovementService(ILogger<ContainerMovementService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<IResult<IContainerMovementCollection>> GetContainerMovementsAsync(int entityId, IEnumerable<int>? branchIds = null, IEnumerable<ContainerMovementStatus>? statuses = null, string? containerNumber = null, CancellationToken cancelToken = default)
        {
            IResult<IContainerMovementCollection> result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var queryParams = new NameValueCollection();
                queryParams.Add("entityId", entityId);
                queryParams.AddRange("branchId", branchIds);
                // Statuses are cast to their integer values before being added; with no statuses
                // the null-conditional hands AddRange null rather than an empty sequence.
                queryParams.AddRange("status", statuses?.Cast<int>());
                // Blank or whitespace-only container numbers are left out of the query instead of
                // being sent empty.
                if (!string.IsNullOrWhiteSpace(containerNumber))
                {
                    queryParams.Add("containerNumber", containerNumber);
                }

                // The route is the fixed container-movements path, a literal question mark, and
                // whatever ToQueryString renders from the collected parameters.
                var endpoint = _CONTAINER_MOVEMENTS_ENDPOINT + '?' + queryParams.ToQueryString();

                var response = await httpClient.GetAsync(endpoint, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTContainerMovementCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IContainerMovementCollection>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ContainerMovementService), nameof(GetContainerMovementsAsync));
            }

            return result;
        }

        /// <summary>
        /// The id fills the holds route, so id 15 reads container-movements/15/holds.
        /// </summary>
        public async Task<IResult<IContainerMovementHolds>> GetContainerMovementHoldsAsync(int id, CancellationToken cancelToken = default)
        {
            IResult<IContainerMovementHolds> result;

            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var response = await httpClient.GetAsync(string.Format(_CONTAINER_MOVEMENTS_HOLDS_ENDPOINT, id), cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTContainerMovementHolds>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IContainerMovementHolds>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ContainerMovementService), nameof(GetContainerMovementHoldsAsync));
            }

            return result;
        }

        /// <summary>
        /// Cancelling is a DELETE on the movement's own route; only a non-generic IResult comes
        /// back, with no data.
        /// </summary>
        public async Task<IResult> CancelContainerMovementAsync(int movementId)
        {
            IResult result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var response = await httpClient.DeleteAsync(string.Format(_CONTAINER_MOVEMENTS, movementId)).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(ContainerMovementService), nameof(CancelContainerMovementAsync));
            }

            return result;
        }

        /// <summary>
        /// The route id comes from holds.ContainerMovementId, and the whole object, that id
        /// included, is sent as the PUT body; a null holds throws inside the try and comes back as
        /// a failure.
        /// </summary>
        public async Task<IResult> UpdateContainerMovementHoldsAsync(DTContainerMovementHolds holds)
        {
            IResult result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                var response = await httpClient.PutAsJsonAsync(string.Format(_CONTAINER_MOVEMENTS_HOLDS_ENDPOINT, holds.ContainerMovementId), holds).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(ContainerMovementService), nameof(UpdateContainerMovementHoldsAsync));
            }

            return result;
        }

        public async Task<IResult> LookupContainerMovementsAsync(int movementId)
        {
            IResult result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");

                // Posts with null content, so the request has no body and the movement id in the
                // route is the only input.
                var response = await httpClient.PostAsync(string.Format(_CONTAINER_MOVEMENTS_REFRESH_ENDPOINT, movementId), null).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(ContainerMovementService), nameof(LookupContainerMovementsAsync));
            }

            return result;
        }
    }
}
