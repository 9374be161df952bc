/*
 * Declares a search of device GPS position history, driven by a single request object and
 * returning a wrapped collection.
 */
using Obdero.Client.Infrastructure.Services.Api.GpsHistory.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.GpsHistory;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.GpsHistory
{
    public interface IGpsHistoryService
    {
        Task<IResult<IGpsHistoryCollection>> GetGpsHistoryAsync(DTSearchDeviceGpsPositionRequest request, CancellationToken cancelToken = default);
    }
}
