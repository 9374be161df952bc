/*
 * Declares the asynchronous contract for entity-level data. It covers listing entities, fetching
 * and generating API keys, and reading and updating general, warehouse, wharf, portal,
 * notification, SMS and accounts settings, as well as entity shipping units, license plate
 * references and storage types. Except for the entity list, each member takes an integer id as its
 * first parameter and returns a task of an IResult, typed where data comes back. Most reads take
 * an optional cancellation token, while the updates take none except the two notification updates.
 */
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Entities;
using Obdero.Contracts.Frontend.Entities.AccountsEntitySettings;
using Obdero.Contracts.Frontend.Entities.GetWarehouseSettings;
using Obdero.Contracts.Frontend.Entities.PortalSettings;
using Obdero.Contracts.Frontend.Entities.ShippingUnits.GetShippingUnits;
using Obdero.Contracts.Frontend.Entities.StorageTypes;
using Obdero.Contracts.Frontend.Freight.GetWharfSettings;
using Obdero.Contracts.Frontend.Notification.GetNotificationSettings;
using Obdero.Contracts.Frontend.Notification.GetSmsSettings;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity
{
    public interface IEntityService
    {
        /// <summary>
        /// This is the only member without an id parameter, and includeInactive defaults to false.
        /// </summary>
        Task<IResult<IEntities>> GetEntitiesAsync(bool includeInactive = false, CancellationToken cancelToken = default);
        Task<IResult<DTApiKey>> GetApiKeyAsync(int entityId);
        /// <summary>
        /// Returns the same DTApiKey type as the read above, and like it takes no cancellation
        /// token.
        /// </summary>
        Task<IResult<DTApiKey>> GenerateApiKeyAsync(int entityId);
        /// <summary>
        /// Unlike most settings reads here, this read takes no cancellation token, and its update
        /// partner below takes a DTUpdateEntitySettingRequest.
        /// </summary>
        Task<IResult<DTEntitySettings>> GetEntitySettingsByIdAsync(int entityId);
        Task<IResult> UpdateEntitySettingsByIdAsync(int entityId, DTUpdateEntitySettingRequest updateEntitySettingRequest);
        Task<IResult<DTLicensePlateReferences>> GetLicensePlateReferencesAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult<IWarehouseSettings>> GetWarehouseSettingsAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult> UpdateWarehouseSettingsByIdAsync(int entityId, DTClasses.UpdateWarehouseSettings.DTUpdateWarehouseSettingsRequest updateWarehouseSettingsRequest);
        Task<IResult<IWharfSettings>> GetWharfEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult> UpdateWharfEntitySettingsByIdAsync(int entityId, DTClasses.UpdateWharfEntitySettings.DTUpdateWharfEntitySettingsRequest updateWharfEntitySettingsRequest);
        Task<IResult<IPortalEntitySettings>> GetPortalEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult> UpdatePortalEntitySettingsByIdAsync(int entityId, DTClasses.UpdatePortalEntitySettings.DTUpdatePortalEntitySettingsRequest updatePortalEntitySettingsRequest);
        Task<IResult<INotificationSettings>> GetNotificationSettingsAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult<ISmsSettings>> GetSmsNotificationSettingsAsync(int entityId, CancellationToken cancelToken = default);
        /// <summary>
        /// Takes a single DateTime value instead of a request object.
        /// </summary>
        Task<IResult> UpdateNotificationSettingsAsync(int entityId, DateTime sendJobsForTomorrowAfter, CancellationToken cancelToken = default);
        Task<IResult> UpdateSmsNotificationSettingsAsync(int entityId, DTClasses.UpdateSmsNotificationSettings.DTUpdateSmsSettingsRequest updateRequest, CancellationToken cancelToken = default);
        Task<IResult<IShippingUnits>> GetEntityShippingUnitsAsync(int debtorId, bool includeInactive = false, CancellationToken cancelToken = default);
        /// <summary>
        /// The create, update and delete shipping unit calls resolve their request types from this
        /// service's own DTClasses namespace, apart from the debtor service's, and they are
        /// addressed by entity id.
        /// </summary>
        Task<IResult> CreateEntityShippingUnitsAsync(int entityId, DTClasses.CreateShippingUnits.DTCreateShippingUnitRequest shippingUnits);
        Task<IResult> UpdateEntityShippingUnitsAsync(int entityId, DTClasses.UpdateShippingUnits.DTUpdateShippingUnitsRequest shippingUnits);
        /// <summary>
        /// Takes a sequence of ids, so several units can be removed in one call.
        /// </summary>
        Task<IResult> DeleteEntityShippingUnitsAsync(int entityId, IEnumerable<int> shippingUnitIds);
        Task<IResult<IStorageTypeCollection>> GetStorageTypesAsync(int entityId, CancellationToken cancelToken = default);
        Task<IResult<IAccountsEntitySettings>> GetAccountsEntitySettingsByIdAsync(int entityId, CancellationToken cancelToken = default);
        /// <summary>
        /// Its request type comes from the UpdateAccountsEntitySettings namespace under DTClasses.
        /// </summary>
        Task<IResult> UpdateAccoutsEntitySettingsByIdAsync(int entityId, DTClasses.UpdateAccountsEntitySettings.DTUpdateAccountsEntitySettingsRequest updateAccountsEntitySettingsRequest);
    }
}
