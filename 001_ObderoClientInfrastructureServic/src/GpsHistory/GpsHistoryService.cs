/*
 * Searches device GPS history on the ERP API: the request object is POSTed as JSON to a fixed
 * search route, and the reply body is read as DTGpsHistoryCollection. A thrown exception,
 * cancellation included, is logged and comes back as a failed result.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.GpsHistory.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.GpsHistory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Services.Api.GpsHistory;

internal sealed class GpsHistoryService : IGpsHistoryService
{
    private const string _SEARCH_GPS_HISTORY = "gps-history/search";

    private readonly ILogger<GpsHistoryService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public GpsHistoryService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<GpsHistoryService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    public async Task<IResult<IGpsHistoryCollection>> GetGpsHistoryAsync(DTSearchDeviceGpsPositionRequest request, CancellationToken cancelToken = default)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // A POST rather than a GET, so the search criteria travel in the JSON body instead of
            // the query string.
            using var response = await httpClient.PostAsJsonAsync(_SEARCH_GPS_HISTORY, request, cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<DTGpsHistoryCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(GpsHistoryService), nameof(GetGpsHistoryAsync));
            return DTResult<IGpsHistoryCollection>.Fail(ex.Message);
        }
    }
}
