/*
 * Declares one asynchronous operation that links a device to a fleet within a branch and entity,
 * with a nullable allocation status, and returns a wrapped boolean.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Devices;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Devices
{
    public interface IDeviceService
    {
        Task<IResult<bool>> AssociateDeviceWithFleetAsync(
            int deviceId,
            int fleetId,
            int branchId,
            int entityId,
            AllocationActiveStatus? allocationActive,
            CancellationToken cancelToken = default);
    }
}
