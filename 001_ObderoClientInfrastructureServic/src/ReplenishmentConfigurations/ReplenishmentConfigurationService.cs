/*
 * Client-side gateway to the replenishment-configuration API. Each method takes a named HttpClient
 * from the factory, sends one request and turns the response into a result object through
 * ToResultAsync. Create posts and update puts to the collection path, search posts a filter body
 * to a search sub-path, and delete puts the id in the path. No method lets an exception escape:
 * any exception becomes a failed result carrying its message and is logged with class and method
 * name. The class holds no state beyond the injected factory and logger, so calls need no
 * particular order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses.SearchReplenishmentConfigurations;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations;

internal sealed class ReplenishmentConfigurationService : IReplenishmentConfigurationService
{
    /// <summary>
    /// Relative path shared by create, update and delete. Because it is relative, the named
    /// client's base address supplies the host.
    /// </summary>
    private const string _REPLENISHMENT_CONFIGURATION_ENDPOINT = "replenishment-configurations";
    /// <summary>
    /// Clients are created per call from the factory rather than held in a field.
    /// </summary>
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<ReplenishmentConfigurationService> _logger;

    public ReplenishmentConfigurationService(IHttpClientFactory clientFactory, ILogger<ReplenishmentConfigurationService> logger)
    {
        _httpClientFactory = clientFactory;
        _logger = logger;
    }

    public async Task<IResult> CreateReplenishmentConfigurationAsync(DTCreateReplenishmentConfigurationRequest request)
    {
        IResult result;

        try
        {
            // Every method asks for the same named client, UNAUTHENTICATED_ERP, and this class
            // adds no headers of its own.
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // The request object is serialized to JSON. ConfigureAwait(false) lets the
            // continuation run without the caller's synchronization context.
            HttpResponseMessage response = await httpClient.PostAsJsonAsync(_REPLENISHMENT_CONFIGURATION_ENDPOINT, request).ConfigureAwait(false);

            // Nothing here calls EnsureSuccessStatusCode, so non-success status codes reach
            // ToResultAsync instead of throwing.
            result = await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            // Connection errors, timeouts and serialization errors all land here. Only the
            // exception message reaches the caller, while the full exception goes to the log.
            result = DTResult.Fail(exception.Message);
            _logger.LogError(exception,
                "Exception in {class}.{method}",
                nameof(ReplenishmentConfigurationService),
                nameof(CreateReplenishmentConfigurationAsync));
        }
        return result;
    }

    /// <summary>
    /// Every filter is optional. A call with no arguments sends Enabled as true and every other
    /// filter as null.
    /// </summary>
    public async Task<IResult<DTReplenishmentConfigurationCollection>> SearchReplenishmentConfigurationsAsync(
        IReadOnlyCollection<int>? storageBinIds = null,
        IReadOnlyCollection<int>? productIds = null,
        IReadOnlyCollection<int>? warehouseIds = null,
        IReadOnlyCollection<int>? accountOwnerIds = null,
        int? accountOwnerRecordTypeId = default,
        bool? enabled = true,
        CancellationToken cancellationToken = default)
    {
        IResult<DTReplenishmentConfigurationCollection> result;
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);

            // Parameters are assigned straight into the body, nulls included. The caller's
            // collection instances themselves are serialized.
            var requestModel = new DTSearchReplenishmentConfigurationsRequest()
            {
                StorageBinIds = storageBinIds,
                ProductIds = productIds,
                WarehouseIds = warehouseIds,
                AccountOwnerIds = accountOwnerIds,
                AccountOwnerRecordTypeId = accountOwnerRecordTypeId,
                Enabled = enabled,
            };

            // Search uses POST with a body rather than a query string. It is the only call here
            // that passes a cancellation token to the request.
            var response = await httpClient.PostAsJsonAsync("replenishment-configurations/search", requestModel, cancellationToken).ConfigureAwait(false);
            // The generic overload reads the response into DTReplenishmentConfigurationCollection.
            result = await response.ToResultAsync<DTReplenishmentConfigurationCollection>().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            // A cancelled token also surfaces as an exception caught here. Cancellation therefore
            // comes back as a failed result rather than a thrown OperationCanceledException.
            result = DTResult<DTReplenishmentConfigurationCollection>.Fail(exception.Message);
            _logger.LogError(exception,
                "Exception in {class}.{method}",
                nameof(ReplenishmentConfigurationService),
                nameof(SearchReplenishmentConfigurationsAsync));
        }

        return result;
    }

    public async Task<IResult> UpdateReplenishmentConfigurationAsync(
        DTClasses.UpdateReplenishmentConfiguration.DTUpdateReplenishmentConfigurationRequest request)
    {
        IResult result;

        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // The PUT goes to the same path as create. The record to change is named only by
            // ReplenishmentConfigurationId inside the body.
            HttpResponseMessage response = await httpClient.PutAsJsonAsync(_REPLENISHMENT_CONFIGURATION_ENDPOINT, request).ConfigureAwait(false);

            result = await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            result = DTResult.Fail(exception.Message);
            _logger.LogError(exception,
                "Exception in {class}.{method}",
                nameof(ReplenishmentConfigurationService),
                nameof(UpdateReplenishmentConfigurationAsync));
        }
        return result;
    }

    public async Task<IResult> DeleteReplenishmentConfigurationAsync(int replenishmentConfigurationId)
    {
        IResult result;
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // For example, id 42 gives replenishment-configurations/42, sent as a DELETE with no
            // body.
            string url = $"{_REPLENISHMENT_CONFIGURATION_ENDPOINT}/{replenishmentConfigurationId}";
            HttpResponseMessage response = await httpClient.DeleteAsync(url).ConfigureAwait(false);

            result = await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            result = DTResult.Fail(exception.Message);
            _logger.LogError(exception,
                "Exception in {class}.{method}",
                nameof(ReplenishmentConfigurationService),
                nameof(DeleteReplenishmentConfigurationAsync));
        }

        return result;
    }
}
