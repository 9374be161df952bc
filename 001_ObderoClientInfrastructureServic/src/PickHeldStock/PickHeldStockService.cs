/*
 * Searches held stock for a warehouse and debtor by sending a GET to the pick-held-stock endpoint
 * through the authenticated ERP HTTP client, and wraps the outcome in an IResult. SearchStockAsync
 * checks the warehouse id, builds a query string from the three required filters plus whichever
 * optional dates are set, and turns the response into a DTPickHeldStockCollection result with
 * ToResultAsync. An exception raised anywhere in that path is logged and returned as a failed
 * result instead of being thrown.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.PickHeldStock.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickHeldStock;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.PickHeldStock
{
    internal sealed class PickHeldStockService : IPickHeldStockService
    {
        private const string _SEARCH_ENDPOINT = "pick-held-stock";
        private readonly ILogger<PickHeldStockService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public PickHeldStockService(ILogger<PickHeldStockService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }
        public async Task<IResult<Contracts.Frontend.PickHeldStock.IPickHeldStockCollection>> SearchStockAsync(int warehouseId, int debtorId, bool includeConfirmed, DateTimeOffset? startDate = null, DateTimeOffset? endDate = null, DateTimeOffset? confirmedOnOrAfter = null, CancellationToken cancelToken = default)
        {
            try
            {
                // Only the warehouse id is checked; debtorId is sent whatever its value, so
                // callers get this message only for a warehouse id of zero or less.
                if (warehouseId <= 0)
                {
                    return DTResult<DTPickHeldStockCollection>.Fail("Warehouse Id is required");
                }
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // Keys come from nameof, so renaming a parameter changes the query name sent to
                // the API.
                var query = new NameValueCollection
                {
                    { nameof(warehouseId), warehouseId.ToString() },
                    { nameof(debtorId), debtorId.ToString() },
                    { nameof(includeConfirmed), includeConfirmed.ToString() }
                };
                if (startDate.HasValue)
                {
                    // Optional dates are added only when set, in the round-trip "O" format, which
                    // keeps the offset and fractional seconds.
                    query.Add(nameof(startDate), startDate.Value.ToString("O"));
                }
                if (endDate.HasValue)
                {
                    query.Add(nameof(endDate), endDate.Value.ToString("O"));
                }
                if (confirmedOnOrAfter.HasValue)
                {
                    query.Add(nameof(confirmedOnOrAfter), confirmedOnOrAfter.Value.ToString("O"));
                }
                string url = $"{_SEARCH_ENDPOINT}?{query.ToQueryString()}";
                return await (await client.GetAsync(url, cancelToken).ConfigureAwait(false)).ToResultAsync<DTPickHeldStockCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Cancellation also lands here, since OperationCanceledException is an Exception,
                // so the method returns a failed result carrying the exception message instead of
                // throwing.
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(PickHeldStockService), nameof(SearchStockAsync));
                return DTResult<DTPickHeldStockCollection>.Fail(ex.Message);
            }
        }
    }
}
