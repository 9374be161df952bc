/*
 * Client-side gateway to the ERP API for a debtor's WMS settings, freight consolidation, shipping
 * units, wharf settings and online users. Each method creates the authenticated named HTTP client
 * and builds a relative path from the debtor id, plus a branch or user id where needed. It then
 * sends one request and awaits response.ToResultAsync to produce an IResult. The class keeps no
 * state between calls besides the injected logger and factory, so methods can run in any order.
 * Any exception while sending or reading is caught, logged with class and method name, and
 * returned as a failed result carrying its message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.CreateShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.DeleteShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.UpdateShippingUnits;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Debtors.GetWmsFreightConsolidationSettings;
using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
using Obdero.Contracts.Frontend.Debtors.ShippingUnits.GetShippingUnits;
using Obdero.Contracts.Frontend.Debtors.WharfDebtorSettings;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors;

internal sealed class DebtorService : IDebtorService
{
    /// <summary>
    /// Both dependencies come from the constructor and are read-only. A new client is obtained on
    /// each call rather than stored.
    /// </summary>
    private readonly ILogger<DebtorService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Composite format templates for string.Format, where {0} is the debtor id and {1} the branch
    /// or user id. For example, debtor 7 and branch 3 give debtors/7/branches/3/wharf-settings.
    /// </summary>
    private const string _SHIPPING_UNITS_ENDPOINT = "debtors/{0}/shipping-units";
    private const string _WHARF_DEBTOR_SETTINGS_ENDPOINT = "debtors/{0}/branches/{1}/wharf-settings";
    private const string _CREATE_USER_ENDPOINT = "debtors/{0}/online-users";
    private const string _UPDATE_USER_ENDPOINT = "debtors/{0}/online-users/{1}/settings";

    public DebtorService(ILogger<DebtorService> logger, IHttpClientFactory httpClientFactory)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
    }

    #region Debtorr wms settings
    /// <summary>
    /// Fetches the debtor's WMS settings. A debtorId of zero or less fails at once without any HTTP
    /// call.
    /// </summary>
    public async Task<IResult<IDebtorWmsSettings>> GetDebtorWmsSettingsAsync(int debtorId, CancellationToken cancelToken = default)
    {
        try
        {
            if (debtorId > 0)
            {
                // Paths are relative, so the named client needs a BaseAddress. Without one,
                // HttpClient rejects the relative URI, and that exception lands in the catch
                // below.
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var uri = $"debtors/{debtorId}/wms-settings";
                var response = await client.GetAsync(uri, cancelToken).ConfigureAwait(false);
                // The concrete internal type is named here as the target to read into. Callers
                // only ever see it as IDebtorWmsSettings.
                return await response.ToResultAsync<DTDebtorWmsSettings>().ConfigureAwait(false);
            }
            else
            {
                return DTResult<IDebtorWmsSettings>.Fail("Debtor ID is required.");
            }
        }
        catch (Exception e)
        {
            // Cancellation through cancelToken also ends up here, because
            // OperationCanceledException is an Exception. The caller then gets a failed result
            // instead of a thrown cancellation.
            var response = DTResult<IDebtorWmsSettings>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(GetDebtorWmsSettingsAsync));
            return response;
        }

    }
    #endregion

    #region Debtor WMS Freight Consolidation Settings
    /// <summary>
    /// Same guard and flow as GetDebtorWmsSettingsAsync, reading the freight consolidation settings
    /// from a sibling path.
    /// </summary>
    public async Task<IResult<IDebtorWmsFreightConsolidationSettings>> GetDebtorWmsFreightConsolidationSettingsAsync(int debtorId, CancellationToken cancelToken = default)
    {
        try
        {
            if (debtorId > 0)
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var uri = $"debtors/{debtorId}/wms-freight-consolidation-settings";
                var response = await client.GetAsync(uri, cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTDebtorWmsFreightConsolidationSettings>().ConfigureAwait(false);
            }
            else
            {
                return DTResult<IDebtorWmsFreightConsolidationSettings>.Fail("Debtor ID is required.");
            }
        }
        catch (Exception e)
        {
            var response = DTResult<IDebtorWmsFreightConsolidationSettings>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(GetDebtorWmsFreightConsolidationSettingsAsync));
            return response;
        }

    }
    #endregion

    /// <summary>
    /// Sends the whole settings object as a JSON PUT body to the same path the getter reads. The
    /// debtorId guard applies, and the signature takes no cancellation token.
    /// </summary>
    public async Task<IResult> UpdateDebtorWmsFreightConsolidationSettingsAsync(int debtorId, DTUpdateDebtorWmsFreightConsolidationSettingsRequest updatedSettings)
    {
        try
        {
            if (debtorId > 0)
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var uri = $"debtors/{debtorId}/wms-freight-consolidation-settings";
                var response = await client.PutAsJsonAsync(uri, updatedSettings).ConfigureAwait(false);
                // The reply is turned into a plain IResult with no typed value.
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            else
            {
                return DTResult.Fail("Debtor ID is required.");
            }
        }
        catch (Exception e)
        {
            var response = DTResult.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(UpdateDebtorWmsFreightConsolidationSettingsAsync));
            return response;
        }
    }

    #region Shipping Units
    /// <summary>
    /// Lists the debtor's shipping units. Unlike the settings calls, it has no debtorId guard, so
    /// any id is sent to the server.
    /// </summary>
    public async Task<IResult<IShippingUnits?>> GetDebtorShippingUnitsAsync(int debtorId, bool includeInactive = false, CancellationToken cancelToken = default)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // The bool formats with a capital letter, so debtor 42 with the default false requests
            // debtors/42/shipping-units?includeInactive=False.
            var uri = $"debtors/{debtorId}/shipping-units?includeInactive={includeInactive}";
            var response = await client.GetAsync(uri, cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<DTShippingUnits>().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<IShippingUnits>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(GetDebtorShippingUnitsAsync));
            return response;
        }
    }

    /// <summary>
    /// POSTs the create request to the shipping units collection path. The reply is read as
    /// DTShippingUnits, though the method's return type is the non-generic IResult.
    /// </summary>
    public async Task<IResult> CreateDebtorShippingUnitsAsync(int debtorId, DTCreateShippingUnitRequest shippingUnits)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // With debtorId 7 this yields debtors/7/shipping-units, the same path used by update
            // and delete; only the HTTP verb tells them apart.
            var uri = string.Format(_SHIPPING_UNITS_ENDPOINT, debtorId);
            var response = await client.PostAsJsonAsync(uri, shippingUnits).ConfigureAwait(false);
            return await response.ToResultAsync<DTShippingUnits>().ConfigureAwait(false);

        }
        catch (Exception e)
        {
            var response = DTResult<IShippingUnits>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(CreateDebtorShippingUnitsAsync));
            return response;
        }
    }

    /// <summary>
    /// PUTs the whole batch of DTUpdateShippingUnit items to the collection path in a single
    /// request.
    /// </summary>
    public async Task<IResult> UpdateDebtorShippingUnitsAsync(int debtorId, DTUpdateShippingUnitsRequest shippingUnits)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            var uri = string.Format(_SHIPPING_UNITS_ENDPOINT, debtorId);
            var response = await client.PutAsJsonAsync(uri, shippingUnits).ConfigureAwait(false);
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<IShippingUnits>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(UpdateDebtorShippingUnitsAsync));
            return response;
        }
    }

    /// <summary>
    /// Deletes several shipping units in one request, with the ids sent in the body rather than in
    /// the path.
    /// </summary>
    public async Task<IResult> DeleteDebtorShippingUnitsAsync(int debtorId, IEnumerable<int> shippingUnitIds)
    {
        try
        {
            var uri = string.Format(_SHIPPING_UNITS_ENDPOINT, debtorId);
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // HttpClient.DeleteAsync takes no content, so the request is built by hand to attach a
            // JSON body. ToArray copies the ids first, so a lazy sequence is enumerated once here
            // and later changes to the source do not alter the body.
            var message = new HttpRequestMessage(HttpMethod.Delete, uri)
            {
                Content = JsonContent.Create(new DTDeleteShippingUnitsRequest()
                {
                    ShippingUnitIds = shippingUnitIds.ToArray(),
                })
            };
            var response = await client.SendAsync(message).ConfigureAwait(false);
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<IShippingUnits>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(DeleteDebtorShippingUnitsAsync));
            return response;
        }
    }
    #endregion

    #region Wharf Debtor Settings

    /// <summary>
    /// Reads wharf settings for one debtor at one branch. There is no id guard, so both ids go into
    /// the path as given.
    /// </summary>
    public async Task<IResult<IWharfDebtorSettings>> GetWharfDebtorSettingsAsync(int debtorId, int branchId, CancellationToken cancelToken = default)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            var uri = string.Format(_WHARF_DEBTOR_SETTINGS_ENDPOINT, debtorId, branchId);
            var response = await client.GetAsync(uri, cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<DTWharfDebtorSettings>().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<DTWharfDebtorSettings>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(GetWharfDebtorSettingsAsync));
            return response;
        }
    }

    /// <summary>
    /// Writes the wharf settings back with PUT to the same path the getter reads, with the
    /// DTWharfDebtorSettings body serialized as JSON.
    /// </summary>
    public async Task<IResult> UpdateWharfDebtorSettingsAsync(int debtorId, int branchId, DTWharfDebtorSettings updateSettings)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            var uri = string.Format(_WHARF_DEBTOR_SETTINGS_ENDPOINT, debtorId, branchId);
            var response = await client.PutAsJsonAsync(uri, updateSettings).ConfigureAwait(false);
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<DTWharfDebtorSettings>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(UpdateWharfDebtorSettingsAsync));
            return response;
        }
    }

    #endregion

    #region Online users settings
    /// <summary>
    /// Creates an online user by POSTing the request to debtors/{debtorId}/online-users. The reply
    /// is read as an int, matching the method's IResult&lt;int&gt; return type.
    /// </summary>
    public async Task<IResult<int>> CreateOnlineUserAsync(int debtorId, DTCreateOnlineUserRequest createOnlineUserRequest)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            var uri = string.Format(_CREATE_USER_ENDPOINT, debtorId);
            var response = await client.PostAsJsonAsync(uri, createOnlineUserRequest).ConfigureAwait(false);
            return await response.ToResultAsync<int>().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult<int>.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(CreateOnlineUserAsync));
            return response;
        }
    }

    /// <summary>
    /// Updates one user's settings at debtors/{debtorId}/online-users/{userId}/settings. For
    /// example, debtor 7 and user 12 give debtors/7/online-users/12/settings.
    /// </summary>
    public async Task<IResult> UpdateOnlineUserSettingsAsync(int debtorId, int userId, DTUpdateOnlineUserSettingsRequest updateOnlineUserSettingsRequest)
    {
        try
        {
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            var uri = string.Format(_UPDATE_USER_ENDPOINT, debtorId, userId);
            var response = await client.PutAsJsonAsync(uri, updateOnlineUserSettingsRequest).ConfigureAwait(false);
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            var response = DTResult.Fail(e.Message);
            _logger.LogError(e, "Exception in {class}.{method}", nameof(DebtorService), nameof(UpdateOnlineUserSettingsAsync));
            return response;
        }
    }
    #endregion
}
