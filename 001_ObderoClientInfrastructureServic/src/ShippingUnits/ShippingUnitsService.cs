/*
 * Queries the shipping-units endpoint over the authenticated ERP HTTP client and wraps the outcome
 * in a result object instead of throwing. The search method builds a query string from optional
 * filters, sends a GET, and hands the response to ToResultAsync to read into DTShippingUnits. Any
 * exception is logged and turned into a failed result carrying its message. Both dependencies are
 * resolved from the service provider at construction.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.ShippingUnits.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.ShippingUnits.SearchShippingUnits;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingUnits
{
    internal sealed class ShippingUnitsService : IShippingUnitsService
    {
        /// <summary>
        /// Ends with '?' so the built query string can be appended directly after it.
        /// </summary>
        private const string _SEARCH_SHIPPING_UNITS_ENDPOINT = "shipping-units?";
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<ShippingUnitsService> _logger;

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so a missing dependency
        /// fails here at construction rather than on the first search.
        /// </summary>
        public ShippingUnitsService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<ShippingUnitsService>>();
        }

        public async Task<IResult<IShippingUnits>> SearchShippingUnitsAsync(
            IEnumerable<int> entityIds = default, 
            IEnumerable<int> debtorIds = default, 
            bool? includeDebtorLevel = default,
            bool includeInactive = false,
            CancellationToken cancelToken = default
        )
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                // Null id lists and a null includeDebtorLevel go to the AddRange/Add extensions
                // unchanged, and those extensions decide how absent values appear; includeInactive
                // is a plain bool, so it is passed with a value on every call.
                var queryStringParams = new System.Collections.Specialized.NameValueCollection();
                queryStringParams.AddRange("entityId", entityIds);
                queryStringParams.AddRange("debtorId", debtorIds);
                queryStringParams.Add("includeDebtorLevel", includeDebtorLevel);
                queryStringParams.Add("includeInactive", includeInactive);
                
                var queryString = queryStringParams.ToQueryString();

                // The relative path resolves against the base address configured for the named
                // client.
                var response = await httpClient.GetAsync($"{_SEARCH_SHIPPING_UNITS_ENDPOINT}{queryString}", cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTShippingUnits>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Covers network failures, cancellation through cancelToken and response-reading
                // errors alike; callers get only the exception message inside the failed result.
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(ShippingUnitsService), nameof(SearchShippingUnitsAsync));
                return DTResult<IShippingUnits>.Fail(ex.Message);
            }
        }
    }
}
