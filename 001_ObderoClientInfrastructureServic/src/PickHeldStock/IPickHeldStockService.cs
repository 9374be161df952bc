/*
 * Declares a single search of held stock for one warehouse and one debtor.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickHeldStock;
using System;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.PickHeldStock;

public interface IPickHeldStockService
{
    /// <summary>
    /// The three date bounds default to null, so a caller may pass only warehouse, debtor and
    /// includeConfirmed.
    /// </summary>
    Task<IResult<IPickHeldStockCollection>> SearchStockAsync(int warehouseId, int debtorId, bool includeConfirmed,
        DateTimeOffset? startDate = null, DateTimeOffset? endDate = null, DateTimeOffset? confirmedOnOrAfter = null,
        CancellationToken cancelToken = default);
}
