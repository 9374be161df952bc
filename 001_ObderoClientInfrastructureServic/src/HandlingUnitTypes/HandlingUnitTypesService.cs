/*
 * Fetches the handling unit types of one entity from the ERP API with a single GET and reads the
 * body as DTHandlingUnitTypes. Exceptions, cancellation included, are logged with class and method
 * name and come back as a failed result holding the message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.HandlingUnitTypes.GetHandlingUnitTypes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes;

internal sealed class HandlingUnitTypesService : IHandlingUnitTypesService
{
    /// <summary>
    /// The entity id goes in the path, e.g. entity 4 gives "entities/4/handling-unit-types".
    /// </summary>
    private const string _GET_HANDLING_UNIT_TYPES = "entities/{0}/handling-unit-types";

    private readonly ILogger<HandlingUnitTypesService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public HandlingUnitTypesService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<HandlingUnitTypesService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    public async Task<IResult<IHandlingUnitTypes>> GetHandlingUnitTypesAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            using var response = await httpClient.GetAsync(string.Format(_GET_HANDLING_UNIT_TYPES, entityId), cancelToken).ConfigureAwait(false);
            // Awaited inside the using scope so the response is not disposed before its body has
            // been read.
            return await response.ToResultAsync<DTHandlingUnitTypes>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(HandlingUnitTypesService), nameof(GetHandlingUnitTypesAsync));
            return DTResult<IHandlingUnitTypes>.Fail(ex.Message);
        }
    }
}
