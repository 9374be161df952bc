/*
 * Sends put-docket requests as JSON POSTs and turns the responses into result objects. Both
 * methods take the same path: get a client from the factory, post to a relative endpoint, and
 * convert the response with ToResultAsync. Any exception on that path is logged and returned as a
 * failed result, so callers never see it thrown.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets
{
    internal sealed class PutDocketsService : IPutDocketsService
    {
        private const string _CREATE_PUT_DOCKET_ENDPOINT = "put-dockets";
        /// <summary>
        /// The {0} placeholder takes the docket id, so id 42 gives
        /// "put-dockets/42/consignment-links".
        /// </summary>
        private const string _LINK_PUT_DOCKET_TO_CONSIGNMENTS_ENDPOINT = "put-dockets/{0}/consignment-links";
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<PutDocketsService> _logger;

        /// <summary>
        /// GetRequiredService throws when a service is unregistered, so a missing factory or logger
        /// fails at construction rather than on first call.
        /// </summary>
        public PutDocketsService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<PutDocketsService>>();
        }

        public async Task<IResult<ICreatedPutDockets>> CreatePutDocketAsync(DTCreatePutDocketsRequest docketsToCreate)
        {
            try
            {
                // The relative endpoint resolves against the default client's BaseAddress; without
                // one the call throws and comes back as a failed result.
                var httpClient = _httpClientFactory.CreateClient();
                var result = await httpClient.PostAsJsonAsync(_CREATE_PUT_DOCKET_ENDPOINT, docketsToCreate).ConfigureAwait(false);
                // The body is read as DTCreatedPutDockets and returned through the
                // ICreatedPutDockets interface.
                return await result.ToResultAsync<DTCreatedPutDockets>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Callers get only the exception message; the full exception goes to the log.
                var dtResult = DTResult<ICreatedPutDockets>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(PutDocketsService), nameof(CreatePutDocketAsync));
                return dtResult;
            }
        }

        public async Task<IResult> CreatePutDocketConsignmentLinksAsync(int putDocketId, DTCreatePutDocketConsignmentLinksRequest request)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient();
                var result = await httpClient.PostAsJsonAsync(String.Format(_LINK_PUT_DOCKET_TO_CONSIGNMENTS_ENDPOINT, putDocketId), request).ConfigureAwait(false);
                // No payload is read here, only success or failure.
                return await result.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var dtResult = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(PutDocketsService), nameof(CreatePutDocketConsignmentLinksAsync));
                return dtResult;
            }
        }
    }
}
