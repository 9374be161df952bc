/*
 * Declares one call fetching detailed storage bins for a set of warehouses, wrapped in an IResult
 * with an optional cancellation token.
 */
using Obdero.Client.Infrastructure.Services.Api.StorageBins.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.StorageBins
{
    public interface IStorageBinService
    {
        Task<IResult<DTDetailedStorageBinCollection>> GetDetailedStorageBinsAsync(IEnumerable<int> warehouseIds, System.Threading.CancellationToken cancelToken = default);
    }
}
