/*
 * Searches sender-receivers and reads and writes their WMS freight consolidation settings and
 * online users on the ERP API. Each method takes the AUTHENTICATED_ERP client, sends one request
 * built from a route template, and converts the response with ToResultAsync; reads name a DT class
 * for the body, while the two updates use the untyped overload and carry only success or failure.
 * Exceptions are logged with class and method name and returned as failed results. Only the search
 * and the settings read accept a cancellation token.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.SenderReceivers.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.SenderReceivers.GetReceiverWmsFreightConsolidationSettings;
using Obdero.Contracts.Frontend.SenderReceivers.GetSenderReceivers;
using Obdero.ErpShared.Enums.SenderReceiver;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Collections.Specialized;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Services.Api.SenderReceivers;

internal sealed class SenderReceiverService : ISenderReceiverService
{
    /// <summary>
    /// The whole query string fills {0}, so this route has no path parameters.
    /// </summary>
    private const string _SEARCH_SENDER_RECEIVERS = "sender-receivers?{0}";
    /// <summary>
    /// Shared by the settings GET and PUT; e.g. receiver 9 gives
    /// "sender-receivers/9/wms-freight-consolidation-settings".
    /// </summary>
    private const string _WMS_FREIGHT_CONSOLIDATION_SETTINGS = "sender-receivers/{0}/wms-freight-consolidation-settings";
    private const string _CREATE_USER_ENDPOINT = "sender-receivers/{0}/online-users";
    /// <summary>
    /// {0} is the sender-receiver id and {1} the user id: arguments (3, 12) give
    /// "sender-receivers/3/online-users/12/settings", so the argument order in
    /// UpdateOnlineUserSettingsAsync matters.
    /// </summary>
    private const string _UPDATE_USER_ENDPOINT = "sender-receivers/{0}/online-users/{1}/settings";

    private readonly ILogger<SenderReceiverService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public SenderReceiverService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<SenderReceiverService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    /// <summary>
    /// One statuses parameter per status; null or none leaves the filter off.
    /// </summary>
    public async Task<IResult<ISenderReceiverCollection>> SearchSenderReceiversAsync(int entityId, IEnumerable<SenderReceiverStatus>? statuses = null, CancellationToken cancelToken = default)
    {
        try
        {
            // The query is built inside the try, so a failure while adding values is logged and
            // returned like a failed request.
            var query = new NameValueCollection();
            // The entity id is always in the query, unlike the optional statuses.
            query.Add("entityId", entityId);
            query.AddRange("statuses", statuses);
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            using var response = await httpClient.GetAsync(string.Format(_SEARCH_SENDER_RECEIVERS, query.ToQueryString()), cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<DTSenderReceiverCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SenderReceiverService), nameof(SearchSenderReceiversAsync));
            return DTResult<ISenderReceiverCollection>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Unlike the update, this read accepts a cancellation token; a cancelled call comes back as a
    /// failed result through the catch.
    /// </summary>
    public async Task<IResult<IReceiverWmsFreightConsolidationSettings>> GetReceiverWmsFreightConsolidationSettingsAsync(int receiverId, CancellationToken cancelToken = default)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // Same route as the update below: the GET reads the settings and the PUT sends new
            // ones.
            using var response = await httpClient.GetAsync(string.Format(_WMS_FREIGHT_CONSOLIDATION_SETTINGS, receiverId), cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<DTReceiverWmsFreightConsolidationSettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SenderReceiverService), nameof(GetReceiverWmsFreightConsolidationSettingsAsync));
            return DTResult<IReceiverWmsFreightConsolidationSettings>.Fail(ex.Message);
        }
    }

    public async Task<IResult> UpdateReceiverWmsFreightConsolidationSettingsAsync(int receiverId, DTUpdateReceiverWmsFreightConsolidationSettingsRequest updatedSettings)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // No cancellation token is passed, so the caller cannot cancel this write once it has
            // started.
            using var response = await httpClient.PutAsJsonAsync(string.Format(_WMS_FREIGHT_CONSOLIDATION_SETTINGS, receiverId), updatedSettings).ConfigureAwait(false);
            // The untyped ToResultAsync gives a result without a value, so callers see only
            // success or failure and its errors.
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SenderReceiverService), nameof(UpdateReceiverWmsFreightConsolidationSettingsAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// The API answers with the new user's id.
    /// </summary>
    public async Task<IResult<int>> CreateOnlineUserAsync(int senderReceiverId, DTCreateOnlineUserRequest createOnlineUserRequest)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // POSTs the request to the sender-receiver's online-users collection, with the
            // sender-receiver id in {0}.
            using var response = await httpClient.PostAsJsonAsync(string.Format(_CREATE_USER_ENDPOINT, senderReceiverId), createOnlineUserRequest).ConfigureAwait(false);
            return await response.ToResultAsync<int>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SenderReceiverService), nameof(CreateOnlineUserAsync));
            return DTResult<int>.Fail(ex.Message);
        }
    }

    public async Task<IResult> UpdateOnlineUserSettingsAsync(int senderReceiverId, int userId, DTUpdateOnlineUserSettingsRequest updateOnlineUserRequest)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // PUT to the user's settings route under its sender-receiver.
            using var response = await httpClient.PutAsJsonAsync(string.Format(_UPDATE_USER_ENDPOINT, senderReceiverId, userId), updateOnlineUserRequest).ConfigureAwait(false);
            // Like the settings update, the result carries no value.
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SenderReceiverService), nameof(UpdateOnlineUserSettingsAsync));
            return DTResult.Fail(ex.Message);
        }
    }
}
