/*
 * Client for the driver assistance code HTTP endpoint that lists codes by entity, fetches one by
 * id, and adds, updates and deletes codes. Each method gets a client from the injected factory,
 * sends one request to a path under the shared endpoint constant, and turns the response into a
 * result object through ToResultAsync. Any exception raised inside a method, including one from an
 * awaited call, is logged with the class and method names. It is then returned as a failed result
 * carrying its message, so callers check the result rather than catch.
 */
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes
{
  internal sealed class DriverAssistanceCodeService : IDriverAssistanceCodeService
  {
    private readonly ILogger<DriverAssistanceCodeService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// This is a relative path, so the factory's client needs a base address for these requests to
    /// resolve.
    /// </summary>
    private const string _DRIVER_ASSISTANCE_CODE_ENDPOINT = "driver-assistance-codes";

    public DriverAssistanceCodeService(ILogger<DriverAssistanceCodeService> logger, IHttpClientFactory httpClientFactory)
    {
      _logger = logger;
      _httpClientFactory = httpClientFactory;
    }

    /// <summary>
    /// The catch also takes OperationCanceledException, so cancelling the token ends in a failed
    /// result, not a thrown exception.
    /// </summary>
    public async Task<IResult<Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes.IDriverAssistanceCodeCollection>> GetDriverAssistanceCodesAsync(int entityId, bool includeInactive = false, CancellationToken cancelToken = default)
    {
      try
      {
        var httpClient = _httpClientFactory.CreateClient("");
        var queryDictionary = new NameValueCollection();
        // The query keys come from nameof, so they are the parameter names entityId and
        // includeInactive; renaming a parameter changes the key the server receives.
        queryDictionary.Add(nameof(entityId), entityId);
        queryDictionary.Add(nameof(includeInactive), includeInactive);

        var response = await httpClient.GetAsync(_DRIVER_ASSISTANCE_CODE_ENDPOINT + "?" + queryDictionary.ToQueryString(), cancelToken).ConfigureAwait(false);
        // The concrete collection type is the deserialization target, and it implements the
        // interface type that the method returns.
        return (await response.ToResultAsync<DTDriverAssistanceCodeCollection>().ConfigureAwait(false));
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception in {class}.{method}", nameof(DriverAssistanceCodeService), nameof(GetDriverAssistanceCodesAsync));
        return DTResult<Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes.IDriverAssistanceCodeCollection>.Fail(ex.Message);
      }
    }


    public async Task<IResult<Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes.IDriverAssistanceCode>> GetDriverAssistanceCodeByIdAsync(int driverAssistanceCodeId, CancellationToken cancelToken = default)
    {
      try
      {
        var httpClient = _httpClientFactory.CreateClient("");
        // The id goes in the path, so id 42 requests driver-assistance-codes/42.
        var response = await httpClient.GetAsync($"{_DRIVER_ASSISTANCE_CODE_ENDPOINT}/{driverAssistanceCodeId}", cancelToken).ConfigureAwait(false);
        return (await response.ToResultAsync<DTDriverAssistanceCode>().ConfigureAwait(false));
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception in {class}.{method}", nameof(DriverAssistanceCodeService), nameof(GetDriverAssistanceCodeByIdAsync));
        return DTResult<Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes.IDriverAssistanceCode>.Fail(ex.Message);
      }
    }

    public async Task<IResult> AddDriverAssistanceCodeAsync(DTDriverAssistanceCode driverAssistanceCode)
    {
      try
      {
        var httpClient = _httpClientFactory.CreateClient("");
        // The object is posted as a JSON body to the collection path; this method takes no
        // cancellation token.
        var response = await httpClient.PostAsJsonAsync(_DRIVER_ASSISTANCE_CODE_ENDPOINT, driverAssistanceCode).ConfigureAwait(false);
        return (await response.ToResultAsync().ConfigureAwait(false));
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception in {service}.{method}", nameof(DriverAssistanceCodeService), nameof(AddDriverAssistanceCodeAsync));
        return DTResult.Fail(ex.Message);
      }
    }

    public async Task<IResult> UpdateDriverAssistanceCodeAsync(DTDriverAssistanceCode driverAssistanceCode)
    {
      try
      {
        var httpClient = _httpClientFactory.CreateClient("");
        // The URL id is read from the object itself, so DriverAssistanceCodeId must name the
        // record to change; path and body carry the same id.
        var response = await httpClient.PutAsJsonAsync($"{_DRIVER_ASSISTANCE_CODE_ENDPOINT}/{driverAssistanceCode.DriverAssistanceCodeId}", driverAssistanceCode).ConfigureAwait(false);
        return (await response.ToResultAsync().ConfigureAwait(false));
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception in {service}.{method}", nameof(DriverAssistanceCodeService), nameof(UpdateDriverAssistanceCodeAsync));
        return DTResult.Fail(ex.Message);
      }
    }

    public async Task<IResult> DeleteDriverAssistanceCodeAsync(int driverAssistanceCodeId)
    {
      try
      {
        var httpClient = _httpClientFactory.CreateClient("");
        // The delete sends no body, and its result reports only success or failure, with no data.
        var response = await httpClient.DeleteAsync($"{_DRIVER_ASSISTANCE_CODE_ENDPOINT}/{driverAssistanceCodeId}").ConfigureAwait(false);
        return await response.ToResultAsync().ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception in {service}.{method}", nameof(DriverAssistanceCodeService), nameof(DeleteDriverAssistanceCodeAsync));
        return DTResult.Fail(ex.Message);
      }
    }
  }
}
