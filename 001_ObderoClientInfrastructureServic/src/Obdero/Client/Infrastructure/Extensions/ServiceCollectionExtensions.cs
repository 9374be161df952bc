/*
 * Registers the Obdero client infrastructure in a DI container. AddObderoInfrastructure first runs
 * the caller's configure callback on a fresh ObderoConfigurator and then acts on its choices. The
 * address and API key factories set up two named HttpClients, a fixed list of scoped API client
 * services is added, and the storage type picks the IStorageService registration, which sits next
 * to a singleton IAuthenticationService. The authenticated client uses either a static ApiKey
 * header or, when no key factory was given, JwtAuthenticationHandler. Address problems surface as
 * exceptions only when the factory first builds a client, not at registration time.
 */
using Obdero.Client.Infrastructure.Authentication;
using Obdero.Client.Infrastructure.Configuration;
using Obdero.Client.Infrastructure.Configuration.Enums;
using Obdero.Client.Infrastructure.Services.Api.AuthenticationSettings;
using Obdero.Client.Infrastructure.Services.Api.Branches;
using Obdero.Client.Infrastructure.Services.Api.Consignments;
using Obdero.Client.Infrastructure.Services.Api.ContainerMovements;
using Obdero.Client.Infrastructure.Services.Api.ContainerPreAdvices;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.Client.Infrastructure.Services.Api.Depots;
using Obdero.Client.Infrastructure.Services.Api.Devices;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes;
using Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements;
using Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity;
using Obdero.Client.Infrastructure.Services.Api.Fleets;
using Obdero.Client.Infrastructure.Services.Api.FtpSites;
using Obdero.Client.Infrastructure.Services.Api.FtpUploads;
using Obdero.Client.Infrastructure.Services.Api.Geofences;
using Obdero.Client.Infrastructure.Services.Api.GpsHistory;
using Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes;
using Obdero.Client.Infrastructure.Services.Api.Notifications;
using Obdero.Client.Infrastructure.Services.Api.Sessions;
using Obdero.Client.Infrastructure.Services.Api.SenderReceivers;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords;
using Obdero.Client.Infrastructure.Services.Api.RelocationJobs;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations;
using Obdero.Client.Infrastructure.Services.Api.ShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.Repository;
using Obdero.Client.Infrastructure.Services.Api.Products;
using Obdero.Client.Infrastructure.Services.Api.Runsheets;
using Obdero.Client.Infrastructure.Services.Api.GroupPickLabels;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.StorageBins;
using Obdero.Client.Infrastructure.Services.Api.User;
using Obdero.Client.Infrastructure.Services.Api.UserRoles;
using Obdero.Client.Infrastructure.Services.Api.Licenses;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits;
using Obdero.Client.Infrastructure.Services.Api.LinehaulManifests;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations;
using Obdero.Client.Infrastructure.Services.Api.PickDockets;
using Obdero.Client.Infrastructure.Services.Api.PickHeldStock;
using Obdero.Client.Infrastructure.Services.Api.PutDockets;
using Obdero.Client.Infrastructure.Services.ObderoDriver;
using Obdero.Client.Infrastructure.Services.Authentication;
using Obdero.Client.Infrastructure.Services.Storage;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Obdero.Client.Infrastructure.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Returns the same collection so calls can be chained. The configure callback runs
    /// immediately, before any of the registrations below.
    /// </summary>
    public static IServiceCollection AddObderoInfrastructure(this IServiceCollection services, Action<IObderoConfigurator> configure)
    {
        var configurator = new ObderoConfigurator();
        // A null callback is accepted, but then no address factory exists and every later client
        // creation throws the "No address configured" exception.
        configure?.Invoke(configurator);

        services.AddNamedHttpClients(configurator.ApiBaseAddressConfigurator, configurator.ApiKeyConfigurator);
        services.AddApiClientServices();
        services.AddFrontendServices(configurator);

        return services;
    }

    /// <summary>
    /// Both named clients share the same address factory. Only the authenticated one also gets the
    /// API key factory, a five-minute timeout and a GZip-decompressing primary handler.
    /// </summary>
    private static void AddNamedHttpClients(this IServiceCollection services, Func<IServiceProvider, string> baseAddressConfigurator, Func<IServiceProvider, string> apiKeyConfigurator)
    {
        var authenticatedHttpClientBuilder = services.AddHttpClient(HttpClientNames.AUTHENTICATED_ERP, (serviceProvider, httpClient) =>
        {
            // This timeout applies to the authenticated client only; the unauthenticated client
            // keeps the HttpClient default of 100 seconds.
            httpClient.Timeout = TimeSpan.FromMinutes(5);
            ConfigureHttpClientBaseAddress(serviceProvider, httpClient, baseAddressConfigurator, apiKeyConfigurator);
        }).ConfigurePrimaryHttpMessageHandler(config =>
        {
            // Responses sent with gzip content encoding are decompressed transparently before the
            // services read them.
            return new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.GZip
            };
        });

        // With a key factory present, authentication relies solely on the ApiKey Authorization
        // header that ConfigureHttpClientBaseAddress sets on the client.
        if (apiKeyConfigurator is null)
        {
            //Only do the JWT Auth if we are not configured to use API Key
            authenticatedHttpClientBuilder = authenticatedHttpClientBuilder.AddHttpMessageHandler<JwtAuthenticationHandler>();
        }

        // AddHttpMessageHandler<T> resolves the handler from DI, so it must be registered;
        // transient gives each built handler pipeline its own instance. It is registered even in
        // API key mode, where nothing requests it.
        services.AddTransient<JwtAuthenticationHandler>();

        // For calls that must not carry credentials: null is passed for the key factory and no JWT
        // handler is attached.
        services.AddHttpClient(HttpClientNames.UNAUTHENTICATED_ERP, (serviceProvider, httpClient) =>
        {
            ConfigureHttpClientBaseAddress(serviceProvider, httpClient, baseAddressConfigurator, null);
        });
    }

    /// <summary>
    /// Runs each time the factory builds a client of either name, invoking the factories with the
    /// current service provider. A null or blank address throws "No address configured". A value
    /// that is not an absolute URI, such as a bare relative path, throws "Invalid address".
    /// Otherwise BaseAddress is set.
    /// </summary>
    private static void ConfigureHttpClientBaseAddress(IServiceProvider serviceProvider, HttpClient httpClient, Func<IServiceProvider, string> baseAddressConfigurator, Func<IServiceProvider, string> apiKeyConfigurator)
    {
        var baseAddress = baseAddressConfigurator?.Invoke(serviceProvider);
        var apiKey = apiKeyConfigurator?.Invoke(serviceProvider);
        if (!string.IsNullOrWhiteSpace(baseAddress))
        {
            if (Uri.TryCreate(baseAddress, UriKind.Absolute, out var result))
            {
                httpClient.BaseAddress = result;
                // A null or whitespace key is skipped without error. Because the JWT handler is
                // also left out in key mode, such a client then sends requests with no credentials
                // at all.
                if (!string.IsNullOrWhiteSpace(apiKey))
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("ApiKey", apiKey);
            }
            else
            {
                throw new Exception("Failed to create Obdero ERP API client. Invalid address configured!");
            }
        }
        else
        {
            throw new Exception("Failed to create Obdero ERP API client. No address configured!");
        }
    }

    /// <summary>
    /// Every API client service is scoped: there is one instance per DI scope, shared by everything
    /// resolved within that scope.
    /// </summary>
    private static void AddApiClientServices(this IServiceCollection services)
    {
        // Registers IMemoryCache for services that take it as a dependency; repeated calls add
        // nothing, because AddMemoryCache uses TryAdd.
        services.AddMemoryCache();

        services.AddScoped<IAuthenticationSettingsService, AuthenticationSettingsService>();
        services.AddScoped<IBranchService, BranchService>();
        services.AddScoped<IConsignmentService, ConsignmentService>();
        services.AddScoped<IContainerMovementService, ContainerMovementService>();
        services.AddScoped<IContainerPreAdviceService, ContainerPreAdviceService>();
        services.AddScoped<IDebtorService, DebtorService>();
        services.AddScoped<IDepotService, DepotService>();
        services.AddScoped<IDeviceService, DeviceService>();
        services.AddScoped<IDocketService, DocketService>();
        services.AddScoped<IDriverAssistanceCodeService, DriverAssistanceCodeService>();
        services.AddScoped<ICustomPhotoRequirementService, CustomPhotoRequirementService>();
        services.AddScoped<IEntityFreightSettingsService, EntityFreightSettingsService>();
        services.AddScoped<IEntityService, EntityService>();
        services.AddScoped<IFleetService, FleetService>();
        services.AddScoped<IFtpSitesService, FtpSitesCachedService>();
        services.AddScoped<IFtpUploadsService, FtpUploadsService>();
        services.AddScoped<IGeofenceService, GeofenceService>();
        services.AddScoped<IGroupPickLabelService, GroupPickLabelService>();
        services.AddScoped<IGpsHistoryService, GpsHistoryService>();
        services.AddScoped<IHandlingUnitTypesService, HandlingUnitTypesService>();
        services.AddScoped<IObderoDriverApiService, ObderoDriverApiService>();
        services.AddScoped<ILicensePlateAuditService, LicensePlateAuditService>();
        services.AddScoped<ILicensePlateConsolidationService, LicensePlateConsolidationService>();
        services.AddScoped<ILicensePlateService, LicensePlateService>();
        services.AddScoped<ILicenseService, LicenseService>();
        services.AddScoped<ILinehaulManifestService, LinehaulManifestService>();
        services.AddScoped<INotificationService, NotificationService>();
        services.AddScoped<IPickAllocationService, PickAllocationService>();
        services.AddScoped<IPickDocketService, PickDocketService>();
        services.AddScoped<IPickHeldStockService, PickHeldStockService>();
        services.AddScoped<IProductService, ProductService>();
        services.AddScoped<IPutDocketService, PutDocketService>();
        services.AddScoped<IRelocationJobService, RelocationJobService>();
        services.AddScoped<IReplenishmentJobService, ReplenishmentJobService>();
        services.AddScoped<IReplenishmentConfigurationService, ReplenishmentConfigurationService>();
        services.AddScoped<IRepositoryService, RepositoryService>();
        services.AddScoped<IRunsheetService, RunsheetService>();
        services.AddScoped<ISenderReceiverService, SenderReceiverService>();
        services.AddScoped<ISessionService, SessionService>();
        services.AddScoped<IShippingRecordService, ShippingRecordService>();
        services.AddScoped<IShippingUnitsService, ShippingUnitsService>();
        services.AddScoped<IStockService, StockService>();
        services.AddScoped<IStocktakeService, StocktakeService>();
        services.AddScoped<IStorageBinService, StorageBinService>();
        services.AddScoped<IUserService, UserService>();
        services.AddScoped<IUserRoleService, UserRoleService>();
    }

    /// <summary>
    /// Storage choice comes from the configurator. Since StorageType defaults to InMemory, callers
    /// that pick nothing get InMemoryStorageService as a singleton.
    /// </summary>
    private static void AddFrontendServices(this IServiceCollection services, ObderoConfigurator configurator)
    {
        switch (configurator.StorageType)
        {
            case StorageType.InMemory:
                services.AddSingleton<IStorageService, InMemoryStorageService>();
                break;

            case StorageType.LocalStorage:
                break;
        }

        // Singleton, so every JwtAuthenticationHandler and every scope resolve the same
        // authentication service and share whatever token state it holds.
        services.AddSingleton<IAuthenticationService, AuthenticationService>();
    }
}
