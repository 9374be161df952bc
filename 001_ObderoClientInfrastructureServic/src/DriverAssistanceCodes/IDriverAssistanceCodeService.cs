/*
 * Declares create, read, update and delete operations for driver assistance codes, listed per
 * entity and otherwise addressed by code id.
 */
using Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes
{
    public interface IDriverAssistanceCodeService
    {
        /// <summary>
        /// includeInactive defaults to false, and only the two reads accept a cancellation token.
        /// </summary>
        Task<IResult<IDriverAssistanceCodeCollection>> GetDriverAssistanceCodesAsync(int entityId, bool includeInactive = false, CancellationToken cancelToken = default);
        Task<IResult<IDriverAssistanceCode>> GetDriverAssistanceCodeByIdAsync(int driverAssistanceCodeId, CancellationToken cancelToken = default);
        /// <summary>
        /// Add and update both take the same DTDriverAssistanceCode type.
        /// </summary>
        Task<IResult> AddDriverAssistanceCodeAsync(DTDriverAssistanceCode driverAssistanceCode);
        Task<IResult> UpdateDriverAssistanceCodeAsync(DTDriverAssistanceCode driverAssistanceCode);
        Task<IResult> DeleteDriverAssistanceCodeAsync(int driverAssistanceCodeId);
    }
}
