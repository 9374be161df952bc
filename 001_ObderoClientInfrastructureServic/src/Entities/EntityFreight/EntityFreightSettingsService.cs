/*
 * Reads and saves one entity's freight settings through the named AUTHENTICATED_ERP HTTP client,
 * using GET and PUT on the same entities/{id}/freight-settings route. Each call creates its client
 * from the factory and turns the response into an IResult through ToResultAsync. Any exception
 * becomes a failed result carrying its message after it is logged.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight;

internal sealed class EntityFreightSettingsService : IEntityFreightSettingsService
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<EntityFreightSettingsService> _logger;

    /// <summary>
    /// Both dependencies come from the provider through GetRequiredService, which throws at
    /// construction if either is not registered.
    /// </summary>
    public EntityFreightSettingsService(IServiceProvider serviceProvider)
    {
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        _logger = serviceProvider.GetRequiredService<ILogger<EntityFreightSettingsService>>();
    }

    public async Task<IResult<DTEntityFreightSettingsReturned>> GetFreightEntitySettingsAsync(int entityId, CancellationToken cancellationToken)
    {
        IResult<DTEntityFreightSettingsReturned> result;

        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // With entityId 7, the request goes to entities/7/freight-settings, relative to the
            // client's base address.
            var response = await client
                .GetAsync($"entities/{entityId}/freight-settings", cancellationToken)
                .ConfigureAwait(continueOnCapturedContext: false);

            result = await response.ToResultAsync<DTEntityFreightSettingsReturned>()
                .ConfigureAwait(continueOnCapturedContext: false);
        }
        catch (Exception ex)
        {
            // Cancellation through the token also ends up here as a failed result, not a thrown
            // exception.
            result = DTResult<DTEntityFreightSettingsReturned>.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityFreightSettingsService),
                nameof(GetFreightEntitySettingsAsync));
        }

        return result;
    }

    /// <summary>
    /// Takes no cancellation token, unlike the read.
    /// </summary>
    public async Task<IResult> SaveFreightEntitySettingsAsync(DTEntityFreightSettingsToSave settings)
    {
        IResult result;

        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // The route id comes from settings.EntityId, the same object sent as the body; a null
            // settings throws inside the try and comes back as a failed result.
            var response = await client
                .PutAsJsonAsync($"entities/{settings.EntityId}/freight-settings", settings)
                .ConfigureAwait(continueOnCapturedContext: false);

            result = await response.ToResultAsync()
                .ConfigureAwait(continueOnCapturedContext: false);
        }
        catch (Exception ex)
        {
            result = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityFreightSettingsService),
                nameof(SaveFreightEntitySettingsAsync));
        }

        return result;
    }
}
