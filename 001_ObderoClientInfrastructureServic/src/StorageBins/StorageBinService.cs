/*
 * Fetches detailed storage-bin records for a set of warehouses over HTTP and returns them in an
 * IResult instead of throwing. GetDetailedStorageBinsAsync first rejects a null list or any id at
 * or below zero. It then adds the ids under the warehouseId key, sends a GET through a client from
 * IHttpClientFactory and lets ToResultAsync turn the response into the result. Any exception other
 * than the caller's own cancellation is logged and becomes a failed result carrying its message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.StorageBins.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.StorageBins
{
    internal sealed class StorageBinService : IStorageBinService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<StorageBinService> _logger;
        private readonly IServiceProvider _serviceProvider;

        private const string _GET_DETAILED_STORAGE_BIN_ENDPOINT = "storage-bins/detailed";

        /// <summary>
        /// Dependencies are resolved from the provider at construction, so a missing
        /// IHttpClientFactory or logger registration throws here rather than on the first call.
        /// </summary>
        public StorageBinService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _httpClientFactory = _serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = _serviceProvider.GetRequiredService<ILogger<StorageBinService>>();
        }

        public async Task<IResult<DTDetailedStorageBinCollection>> GetDetailedStorageBinsAsync(
            IEnumerable<int> warehouseIds,
            CancellationToken cancelToken = default
        )
        {
            try
            {
                // An empty sequence passes both checks and still goes to the endpoint.
                if (warehouseIds is null)
                {
                    _logger.LogError("{class}.{method} No Warehouse Id has been specified.", nameof(StorageBinService), nameof(GetDetailedStorageBinsAsync));
                    return DTResult<DTDetailedStorageBinCollection>.Fail("No Warehouse Id has been specified.");
                }
                if (warehouseIds.Any(id => id <= 0))
                {
                    // warehouseIds is enumerated again here after Any; for ids 3, 0, -2 the
                    // message lists "0, -2".
                    var invalidIds = string.Join(", ", warehouseIds.Where(id => id <= 0));
                    _logger.LogError("{class}.{method} One or more of the specified Warehouse Ids was invalid. All Ids must be greater than 0. (Invalid Ids: {ids})", nameof(StorageBinService), nameof(GetDetailedStorageBinsAsync), invalidIds);
                    return DTResult<DTDetailedStorageBinCollection>.Fail("One or more of the specified Warehouse Ids was invalid. All Ids must be greater than 0." +
                        $"(Invalid Ids: {invalidIds})"
                    );
                }

                // The default unnamed client is used; the relative endpoint only works if that
                // client has a BaseAddress, otherwise GetAsync throws and the general catch
                // returns a failure.
                var httpClient = _httpClientFactory.CreateClient();
                var queryParams = new NameValueCollection();
                queryParams.AddRange("warehouseId", warehouseIds);

                var httpResponse = await httpClient.GetAsync(
                    $"{_GET_DETAILED_STORAGE_BIN_ENDPOINT}?{queryParams.ToQueryString()}",
                    cancelToken
                ).ConfigureAwait(false);

                // GetAsync does not throw on a non-success status, so mapping such a status to a
                // failed result is left to ToResultAsync.
                var results = await httpResponse.ToResultAsync<DTDetailedStorageBinCollection>().ConfigureAwait(false);
                return results;
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                // The caller's own cancellation is reported as success with an empty collection. A
                // client timeout falls to the general catch and fails.
                return DTResult<DTDetailedStorageBinCollection>.Succeed(new DTDetailedStorageBinCollection());
            }
            catch (Exception ex)
            {
                // Only the exception's message goes back to the caller; the full exception goes to
                // the log.
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StorageBinService), nameof(GetDetailedStorageBinsAsync));
                return DTResult<DTDetailedStorageBinCollection>.Fail(ex.Message);
            }
        }
    }
}
