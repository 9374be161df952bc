/*
 * Reads depot data from the ERP API over HTTP. Each method takes the AUTHENTICATED_ERP named
 * client from the factory, sends one GET built from a route template, and turns the response into
 * a result with ToResultAsync, reading the body as a DT class that implements the contract
 * interface. Any exception, cancellation included, is logged with the class and method name and
 * comes back as a failed result holding the message, so callers check the result rather than
 * catch.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Depots.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Geofences.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Depots.GetDepots;
using Obdero.Contracts.Frontend.Geofences.GetGeofences;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Collections.Specialized;

namespace Obdero.Client.Infrastructure.Services.Api.Depots;

internal sealed class DepotService : IDepotService
{
    private const string _GET_DEPOTS = "depots?{0}";
    /// <summary>
    /// The depot id goes in the path, e.g. depot 7 gives "depots/7/geofence".
    /// </summary>
    private const string _GET_DEPOT_GEOFENCE = "depots/{0}/geofence";

    private readonly ILogger<DepotService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public DepotService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<DepotService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    /// <summary>
    /// One entityIds parameter per id, e.g. "depots?entityIds=1&amp;entityIds=2".
    /// </summary>
    public async Task<IResult<IDepots>> GetDepotsByEntityIdsAsync(IEnumerable<int> entityIds, CancellationToken cancellationToken)
    {
        try
        {
            // Builds the query string whose finished text fills the {0} slot of the depots route.
            var query = new NameValueCollection();
            query.AddRange("entityIds", entityIds);
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            using var response = await httpClient.GetAsync(string.Format(_GET_DEPOTS, query.ToQueryString()), cancellationToken).ConfigureAwait(false);
            // Awaited before the using scope ends, so the response is still open while its body is
            // read.
            return await response.ToResultAsync<DTDepots>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(DepotService), nameof(GetDepotsByEntityIdsAsync));
            return DTResult<IDepots>.Fail(ex.Message);
        }
    }

    public async Task<IResult<IGeofence>> GetDepotGeofenceAsync(int depotId, CancellationToken cancellationToken = default)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            using var response = await httpClient.GetAsync(string.Format(_GET_DEPOT_GEOFENCE, depotId), cancellationToken).ConfigureAwait(false);
            // Reads the body as DTGeofence, a type from the Geofences DT classes rather than the
            // depot ones.
            return await response.ToResultAsync<DTGeofence>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(DepotService), nameof(GetDepotGeofenceAsync));
            return DTResult<IGeofence>.Fail(ex.Message);
        }
    }
}
