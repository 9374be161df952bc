/*
 * Wraps the ERP HTTP API for per-entity data: the entity list, notification and SMS settings, API
 * keys, general, warehouse, wharf, portal and accounts settings, licence plate references, storage
 * types and shipping units. Each call creates a client named HttpClientNames.AUTHENTICATED_ERP
 * from the factory, fills an "entities/{id}/..." path template, sends a GET, PUT, POST or DELETE,
 * and hands the response to the ToResultAsync extension to become an IResult. The only state
 * shared between calls is the logger and the client factory, so calls need no order and may
 * overlap. Every public method catches any exception, logs it with the method name and returns a
 * failed result carrying the exception message instead of throwing.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Contracts.Frontend.Notification.GetNotificationSettings;
using Obdero.Contracts.Frontend.Notification.GetSmsSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.CreateShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetAccountsEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetEntities;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetNotificationSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetPortalEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetSmsNotificationSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetWarehouseSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.GetWharfEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.StorageTypes;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateAccountsEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdatePortalEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateNotificationSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateSmsNotificationSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateWarehouseSettings;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.UpdateWharfEntitySettings;
using Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses.DeleteShippingUnits;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses;
using Obdero.Contracts.Frontend.Entities;
using Obdero.Contracts.Frontend.Entities.GetWarehouseSettings;
using Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;
using Obdero.Contracts.Frontend.Freight.GetWharfSettings;
using Obdero.Contracts.Frontend.Entities.PortalSettings;
using Obdero.Contracts.Frontend.Entities.StorageTypes;
using Obdero.Contracts.Frontend.Entities.AccountsEntitySettings;

/// <summary>
/// All methods share the same shape: optionally validate the id, send one request, convert the
/// response, and on any exception log and return Fail(ex.Message). Callers therefore check the
/// result instead of catching exceptions.
/// </summary>
internal sealed class EntityService : IEntityService
{
    /// <summary>
    /// The path templates are relative, so they rely on the client registered under
    /// HttpClientNames.AUTHENTICATED_ERP supplying a base address; without one, HttpClient throws
    /// on send and the method's catch turns that into a failed result.
    /// </summary>
    private const string _LICENSEPLATE_REFERENCES_ENDPOINT = "entities/{0}/license-plate-references";
    /// <summary>
    /// A bool formats as "True" or "False", so GetEntitiesAsync(true) requests
    /// "entities?includeInactive=True".
    /// </summary>
    private const string _GET_ENTITIES = "entities?includeInactive={0}";
    /// <summary>
    /// The same path serves the shipping-unit list (GET with a query string appended), create
    /// (POST), update (PUT) and delete (DELETE with a body); only the HTTP verb tells them apart.
    /// </summary>
    private const string _SHIPPING_UNITS_ENDPOINT = "entities/{0}/shipping-units";
    private const string _ENTITY_SETTING = "entities/{0}/settings";
    private const string _ENTITY_WAREHOUSE_SETTING = "entities/{0}/warehouse-settings";
    private const string _ACCOUNTS_ENTITY_SETTING = "entities/{0}/accounts-settings";
    private const string _WHARF_ENTITY_SETTING = "entities/{0}/wharf-settings";
    private const string _PORTAL_ENTITY_SETTING = "entities/{0}/portal-settings";
    /// <summary>
    /// Reading and generating the key use separate paths: GET on this one returns the current key,
    /// POST on the "/generate" path below asks the server for a new one.
    /// </summary>
    private const string _GET_API_KEY = "entities/{0}/internal-api/key";
    private const string _GENERATE_API_KEY = "entities/{0}/internal-api/key/generate";
    /// <summary>
    /// The SMS path nests under this one, so both templates must keep the same prefix if the route
    /// changes.
    /// </summary>
    private const string _NOTIFICATION_SETTINGS = "entities/{0}/notification-settings";
    private const string _NOTIFICATION_SMS_SETTINGS = "entities/{0}/notification-settings/sms-settings";

    /// <summary>
    /// Records every caught exception together with the class and method name, since the exception
    /// itself never reaches the caller.
    /// </summary>
    private readonly ILogger<EntityService> _logger;
    /// <summary>
    /// A fresh HttpClient is requested on every call instead of holding one in a field; the factory
    /// manages the underlying handlers.
    /// </summary>
    private readonly IHttpClientFactory _httpClientFactory;

    /// <summary>
    /// Dependencies are taken from the service provider at construction time, so the service cannot
    /// be built in a container that lacks them.
    /// </summary>
    public EntityService(IServiceProvider serviceProvider)
    {
        // GetRequiredService throws InvalidOperationException when the service is not registered,
        // so missing logging or HttpClient registration fails here rather than on first use.
        _logger = serviceProvider.GetRequiredService<ILogger<EntityService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    /// <summary>
    /// Reads the notification settings for one entity and parses the response body as
    /// DTNotificationSettings. No id check is made, so a zero or negative id goes to the server as
    /// is.
    /// </summary>
    public async Task<IResult<INotificationSettings>> GetNotificationSettingsAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            // Because the return below is awaited inside the using scope, the response is disposed
            // only after ToResultAsync has finished with it. ConfigureAwait(false) keeps each
            // continuation off the caller's synchronisation context.
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_NOTIFICATION_SETTINGS, entityId), cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTNotificationSettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Cancelling cancelToken surfaces as an OperationCanceledException, which here has no
            // filter of its own, so a cancelled read is logged as an error and returned as a
            // failure.
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetNotificationSettingsAsync));
            return DTResult<DTNotificationSettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Sends the single cut-off time as the whole update body; no other notification settings are
    /// sent with it.
    /// </summary>
    public async Task<IResult> UpdateNotificationSettingsAsync(int entityId, DateTime sendJobsForTomorrowAfter, CancellationToken cancelToken = default)
    {
        try
        {
            var client = _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // PutAsJsonAsync serialises this object with System.Text.Json web defaults, so
            // property names go out in camelCase and the DateTime as an ISO 8601 string.
            var request = new DTUpdateNotificationSettingsRequest
            {
                SendJobsForTomorrowAfter = sendJobsForTomorrowAfter
            };

            // The client and request are built in separate steps before sending, but the request
            // and its outcome are the same as in the one-expression methods.
            var response = await client
                .PutAsJsonAsync(string.Format(_NOTIFICATION_SETTINGS, entityId), request, cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateNotificationSettingsAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the SMS part of the notification settings from the nested path and parses the body as
    /// DTSmsSettings.
    /// </summary>
    public async Task<IResult<ISmsSettings>> GetSmsNotificationSettingsAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_NOTIFICATION_SMS_SETTINGS, entityId), cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTSmsSettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetSmsNotificationSettingsAsync));
            return DTResult<DTSmsSettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Forwards the caller's request object unchanged as the PUT body; building and validating it
    /// is left to the caller.
    /// </summary>
    public async Task<IResult> UpdateSmsNotificationSettingsAsync(int entityId, DTUpdateSmsSettingsRequest updateRequest, CancellationToken cancelToken = default)
    {
        try
        {
            var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_NOTIFICATION_SMS_SETTINGS, entityId), updateRequest, cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateSmsNotificationSettingsAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Lists entities, by default only active ones; includeInactive is the only query parameter,
    /// and no paging appears in this call.
    /// </summary>
    public async Task<IResult<IEntities>> GetEntitiesAsync(bool includeInactive = false, CancellationToken cancelToken = default)
    {
        try
        {
            // For the default argument the request path is "entities?includeInactive=False".
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_GET_ENTITIES, includeInactive), cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTEntities>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetEntitiesAsync));
            return DTResult<DTEntities>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Asks the server to create a new API key for the entity and returns the key it sends back,
    /// parsed as DTApiKey.
    /// </summary>
    public async Task<IResult<DTApiKey>> GenerateApiKeyAsync(int entityId)
    {
        try
        {
            // The entity id goes in the path and is also serialised as the JSON body, a bare
            // number such as 42. No cancellation token is passed, so this request runs until it
            // completes or the client times out.
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PostAsJsonAsync(string.Format(_GENERATE_API_KEY, entityId), entityId)
                .ConfigureAwait(false);
            
            return await response.ToResultAsync<DTApiKey>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GenerateApiKeyAsync));
            return DTResult<DTApiKey>.Fail(ex.Message);
        }
    }
    
    /// <summary>
    /// Fetches the entity's current API key without changing it; see GenerateApiKeyAsync for
    /// issuing a new one.
    /// </summary>
    public async Task<IResult<DTApiKey>> GetApiKeyAsync(int entityId)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_GET_API_KEY, entityId))
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTApiKey>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetApiKeyAsync));
            return DTResult<DTApiKey>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the entity's general settings from the settings path. The result is typed with the
    /// concrete DTEntitySettings rather than an interface.
    /// </summary>
    public async Task<IResult<DTEntitySettings>> GetEntitySettingsByIdAsync(int entityId)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_ENTITY_SETTING, entityId))
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTEntitySettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetEntitySettingsByIdAsync));
            return DTResult<DTEntitySettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Replaces the entity's general settings with the supplied request object via PUT.
    /// </summary>
    public async Task<IResult> UpdateEntitySettingsByIdAsync(int entityId, DTUpdateEntitySettingRequest updateEntitySettingRequest)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_ENTITY_SETTING, entityId), updateEntitySettingRequest)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateEntitySettingsByIdAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Looks up the licence plate references configured for one entity, parsed as
    /// DTLicensePlateReferences.
    /// </summary>
    public async Task<IResult<DTLicensePlateReferences>> GetLicensePlateReferencesAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            // Ids of zero or below are rejected before any request is made, so no HTTP call
            // happens for them.
            if (entityId > 0)
            {
                using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_LICENSEPLATE_REFERENCES_ENDPOINT, entityId), cancelToken)
                .ConfigureAwait(false);

                return await response.ToResultAsync<DTLicensePlateReferences>().ConfigureAwait(false);
            }
            else
            {
                // For an id of 0 the message reads "The supplied Entity Id (0) was not valid. It
                // must be greater than 0." This path returns without logging.
                return DTResult<DTLicensePlateReferences>.Fail("The supplied Entity Id (" + entityId + ") was not valid. It must be greater than 0.");
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // The caller's own cancellation is reported as success carrying an empty reference set,
            // so callers that abandon a lookup see no error. HttpClient also signals its own timeout
            // with TaskCanceledException, which derives from OperationCanceledException; the token
            // is not cancelled then, so a timed-out request falls to the general catch and is
            // logged. This catch must stay above the general one or it would never be reached.
            return DTResult<DTLicensePlateReferences>.Succeed(new DTLicensePlateReferences());
        }
        catch (Exception ex)
        {
            // Reached for network errors, non-cancellation failures inside ToResultAsync and
            // timeouts, as explained in the catch above.
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(GetLicensePlateReferencesAsync));
            return DTResult<DTLicensePlateReferences>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads one entity's warehouse settings. It keeps the same id guard and cancellation handling
    /// as the licence plate lookup, so invalid ids never reach the server.
    /// </summary>
    public async Task<IResult<IWarehouseSettings>> GetWarehouseSettingsAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            if (entityId > 0)
            {
                using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_ENTITY_WAREHOUSE_SETTING, entityId), cancelToken)
                .ConfigureAwait(false);

                return await response.ToResultAsync<DTWarehouseSettings>().ConfigureAwait(false);
            }
            else
            {
                // The failure is typed with the interface IWarehouseSettings, which matches the
                // declared return type directly.
                return DTResult<IWarehouseSettings>.Fail("The supplied Entity Id (" + entityId + ") was not valid. It must be greater than 0.");
            }
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            // Same rule as the licence plate lookup: a read cancelled by the caller yields a
            // succeeded result holding a default DTWarehouseSettings rather than a failure, and a
            // timed-out read fails.
            return DTResult<IWarehouseSettings>.Succeed(new DTWarehouseSettings());
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(GetWarehouseSettingsAsync));
            return DTResult<IWarehouseSettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Writes the warehouse settings for one entity; the request object is sent unchanged as the
    /// PUT body.
    /// </summary>
    public async Task<IResult> UpdateWarehouseSettingsByIdAsync(int entityId, DTUpdateWarehouseSettingsRequest updateWarehouseSettingsRequest)
    {
        try
        {
            // Same rule as the reads: an id of zero or below fails at once with the standard
            // message and no request.
            if (entityId > 0)
            {
                using var response = await _httpClientFactory
                   .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                   .PutAsJsonAsync(string.Format(_ENTITY_WAREHOUSE_SETTING, entityId), updateWarehouseSettingsRequest)
                   .ConfigureAwait(false);

                return await response.ToResultAsync().ConfigureAwait(false); ;
            }
            else
            {
                return DTResult.Fail("The supplied Entity Id (" + entityId + ") was not valid. It must be greater than 0.");
            }
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateWarehouseSettingsByIdAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the shipping units for one entity, optionally including inactive ones.
    /// </summary>
    public async Task<IResult<IShippingUnits>> GetEntityShippingUnitsAsync(int entityId, bool includeInactive = false, CancellationToken cancelToken = default)
    {
        try
        {
            // This guard returns early rather than wrapping the request in an if/else, and its
            // message wording differs from the other guards, e.g. "An invalid Entity Id was
            // provided (-3). Id must be greater than 0."
            if (entityId <= 0)
            {
                return DTResult<IShippingUnits>.Fail($"An invalid Entity Id was provided ({entityId}). Id must be greater than 0.");
            }

            // The query string is appended to the shared template, giving for id 7 and the default
            // flag "entities/7/shipping-units?includeInactive=False".
            var _ = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_SHIPPING_UNITS_ENDPOINT + "?includeInactive={1}", entityId, includeInactive), cancelToken)
                .ConfigureAwait(false);
            return await _.ToResultAsync<DTShippingUnits>()
                .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(GetEntityShippingUnitsAsync));
            return DTResult<IShippingUnits>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the entity's wharf settings and parses the body as DTWharfSettings. There is no id
    /// guard here, unlike the warehouse methods.
    /// </summary>
    public async Task<IResult<IWharfSettings>> GetWharfEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_WHARF_ENTITY_SETTING, entityId), cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTWharfSettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetWharfEntitySettingsByIdAsync));
            return DTResult<IWharfSettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Replaces the entity's wharf settings with the supplied request via PUT.
    /// </summary>
    public async Task<IResult> UpdateWharfEntitySettingsByIdAsync(int entityId, DTUpdateWharfEntitySettingsRequest updateWharfEntitySettingsRequest)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_WHARF_ENTITY_SETTING, entityId), updateWharfEntitySettingsRequest)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false); ;
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateWharfEntitySettingsByIdAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the entity's portal settings and parses the body as DTPortalEntitySettings.
    /// </summary>
    public async Task<IResult<IPortalEntitySettings>> GetPortalEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_PORTAL_ENTITY_SETTING, entityId), cancelToken)
                .ConfigureAwait(false);

            return await response.ToResultAsync<DTPortalEntitySettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetPortalEntitySettingsByIdAsync));
            return DTResult<IPortalEntitySettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Replaces the entity's portal settings with the supplied request via PUT.
    /// </summary>
    public async Task<IResult> UpdatePortalEntitySettingsByIdAsync(int entityId, DTUpdatePortalEntitySettingsRequest updatePortalEntitySettingsRequest)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_PORTAL_ENTITY_SETTING, entityId), updatePortalEntitySettingsRequest)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false); ;
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdatePortalEntitySettingsByIdAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Creates shipping units for the entity by POSTing the request to the shared shipping-units
    /// path.
    /// </summary>
    public async Task<IResult> CreateEntityShippingUnitsAsync(int entityId, DTCreateShippingUnitRequest shippingUnits)
    {
        try
        {
            // The response body is parsed as DTShippingUnits, and the method hands that result
            // back through its IResult return type.
            var _ = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PostAsJsonAsync(string.Format(_SHIPPING_UNITS_ENDPOINT, entityId), shippingUnits)
                .ConfigureAwait(false);
            
            return await _.ToResultAsync<DTShippingUnits>()
                .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(CreateEntityShippingUnitsAsync));
            return DTResult<IShippingUnits>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Updates existing shipping units by PUT to the same path; only success or failure is read
    /// from the response.
    /// </summary>
    public async Task<IResult> UpdateEntityShippingUnitsAsync(int entityId, DTUpdateShippingUnitsRequest shippingUnits)
    {
        try
        {
            var _ = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_SHIPPING_UNITS_ENDPOINT, entityId), shippingUnits)
                .ConfigureAwait(false);
            
            return await _.ToResultAsync()
                .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(UpdateEntityShippingUnitsAsync));
            return DTResult<IShippingUnits>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Deletes the given shipping units of one entity in a single request.
    /// </summary>
    public async Task<IResult> DeleteEntityShippingUnitsAsync(int entityId, IEnumerable<int> shippingUnitIds)
    {
        try
        {
            // The path is built before the try's request step so it can be used in the hand-made
            // request message below.
            var reqUri = string.Format(_SHIPPING_UNITS_ENDPOINT, entityId);
            var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // HttpClient's DeleteAsync cannot carry a body, so the DELETE is sent through
            // SendAsync with JSON content listing the ids. ToArray enumerates the ids once; a null
            // sequence throws here and ends in the catch as a failed result, and an empty one
            // sends an empty id list.
            var _ = await client
                .SendAsync(new HttpRequestMessage(HttpMethod.Delete, reqUri)
                {
                    Content = JsonContent.Create(new DTDeleteShippingUnitsRequest { ShippingUnitIds = shippingUnitIds.ToArray() })
                })
                .ConfigureAwait(false);

            return await _.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(DeleteEntityShippingUnitsAsync));
            return DTResult<IShippingUnits>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Reads the storage types configured for an entity and parses the body as
    /// DTStorageTypeCollection.
    /// </summary>
    public async Task<IResult<IStorageTypeCollection>> GetStorageTypesAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            // This path is written inline rather than as a constant, so a route change has to be
            // made here as well as in the templates above.
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format("entities/{0}/storage-types", entityId), cancelToken)
                .ConfigureAwait(false);
            return await response.ToResultAsync<DTStorageTypeCollection>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {class}.{method}", nameof(EntityService), nameof(GetStorageTypesAsync));
            return DTResult<IStorageTypeCollection>.Fail(ex.Message);
        }
    }
    /// <summary>
    /// Reads the entity's accounts settings and parses the body as DTAccountsEntitySettings.
    /// </summary>
    public async Task<IResult<IAccountsEntitySettings>> GetAccountsEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .GetAsync(string.Format(_ACCOUNTS_ENTITY_SETTING, entityId), cancelToken)
                .ConfigureAwait(false);
            return await response.ToResultAsync<DTAccountsEntitySettings>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(GetAccountsEntitySettingsByIdAsync));
            return DTResult<IAccountsEntitySettings>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Replaces the entity's accounts settings with the supplied request via PUT. The method name
    /// is spelled "Accouts", so callers must use that spelling.
    /// </summary>
    public async Task<IResult> UpdateAccoutsEntitySettingsByIdAsync(int entityId, DTUpdateAccountsEntitySettingsRequest updateAccountsEntitySettingsRequest)
    {
        try
        {
            using var response = await _httpClientFactory
                .CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                .PutAsJsonAsync(string.Format(_ACCOUNTS_ENTITY_SETTING, entityId), updateAccountsEntitySettingsRequest)
                .ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogError(ex, "Exception in {service}.{method}", nameof(EntityService), nameof(UpdateAccoutsEntitySettingsByIdAsync));
            return DTResult.Fail(ex.Message);
        }
    }
}
