/*
 * Declares stocktake-job operations keyed by stocktakeJobId: reading observable stock for one
 * license plate or the whole job, updating or unobserving it, and activating or confirming the
 * job. Only the two reads accept a cancellation token.
 */
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UpdateObservableStock;
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes
{
    public interface IStocktakeService
    {
        Task<IResult<DTObservableStock>> GetObservableStockAsync(int stocktakeJobId, int licensePlateId, System.Threading.CancellationToken cancelToken = default);
        Task<IResult<DTObservableStockCollection>> GetObservableStockByJobIdAsync(int stocktakeJobId, System.Threading.CancellationToken cancelToken = default);
        Task<IResult> UpdateObservableStockAsync(int stocktakeJobId, DTUpdateStocktakeObservableStockRequest updateRequest);
        /// <summary>
        /// Unobserves several license plates of the same job in one call.
        /// </summary>
        Task<IResult> UnobserveStocktakeStockAsync(int stocktakeJobId, IEnumerable<int> licensePlateIds);
        Task<IResult> ActivateAsync(int stocktakeJobId);
        Task<IResult> ConfirmAsync(int stocktakeJobId);
    }
}
