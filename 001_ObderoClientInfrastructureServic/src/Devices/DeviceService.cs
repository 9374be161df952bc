/*
 * Links a device to a fleet with one PUT to the ERP API, sending fleet, branch, entity and
 * allocation status as JSON and reading back a bool result; any exception is logged and returned
 * as a failed result.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Devices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Services.Api.Devices;

internal sealed class DeviceService : IDeviceService
{
    /// <summary>
    /// The device id goes in the path, e.g. device 12 gives "devices/12/fleet".
    /// </summary>
    private const string _DEVICE_FLEET = "devices/{0}/fleet";

    private readonly ILogger<DeviceService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public DeviceService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<DeviceService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    public async Task<IResult<bool>> AssociateDeviceWithFleetAsync(int deviceId, int fleetId, int branchId, int entityId, AllocationActiveStatus? allocationActive, CancellationToken cancelToken = default)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // PutAsJsonAsync uses web defaults, so these names go out in camel case such as
            // fleetId and branchId, and a null allocationActive is written as null.
            var request = new { FleetId = fleetId, BranchId = branchId, EntityId = entityId, AllocationActive = allocationActive };
            using var response = await httpClient.PutAsJsonAsync(string.Format(_DEVICE_FLEET, deviceId), request, cancelToken).ConfigureAwait(false);
            return await response.ToResultAsync<bool>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(DeviceService), nameof(AssociateDeviceWithFleetAsync));
            return DTResult<bool>.Fail(ex.Message);
        }
    }
}
