/*
 * Creates put dockets and links a put docket to a consignment by sending JSON POSTs to the ERP API
 * through the authenticated ERP HTTP client. Both methods turn the response into an IResult with
 * ToResultAsync and, on any exception, log it and return a failed result carrying the exception
 * message. Unlike the other services, dependencies are pulled from an IServiceProvider in the
 * constructor. Neither method takes a cancellation token or checks its input before sending.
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
    internal sealed class PutDocketService : IPutDocketService
    {
        private const string _CREATE_PUT_DOCKET_ENDPOINT = "put-dockets";
        /// <summary>
        /// The {0} placeholder is filled with string.Format, e.g. putDocketId 42 gives
        /// put-dockets/42/consignment-links.
        /// </summary>
        private const string _LINK_PUT_DOCKET_TO_CONSIGNMENTS_ENDPOINT = "put-dockets/{0}/consignment-links";

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<PutDocketService> _logger;

        /// <summary>
        /// GetRequiredService throws when a service is not registered, so a missing registration
        /// fails at construction rather than on a later call.
        /// </summary>
        public PutDocketService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<PutDocketService>>();
        }

        public async Task<IResult<ICreatedPutDockets>> CreatePutDocketAsync(DTCreatePutDocketsRequest docketsToCreate)
        {
            try
            {
                // Every docket in the request goes in a single POST, and the response is read as
                // DTCreatedPutDockets.
                HttpResponseMessage resp = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).PostAsJsonAsync(_CREATE_PUT_DOCKET_ENDPOINT, docketsToCreate).ConfigureAwait(false);
                return await resp.ToResultAsync<DTCreatedPutDockets>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(PutDocketService), nameof(CreatePutDocketAsync));
                return DTResult<ICreatedPutDockets>.Fail(ex.Message);
            }
        }

        public async Task<IResult> CreatePutDocketConsignmentLinksAsync(int putDocketId, DTCreatePutDocketConsignmentLinksRequest request)
        {
            try
            {
                HttpResponseMessage resp = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP).PostAsJsonAsync(string.Format(_LINK_PUT_DOCKET_TO_CONSIGNMENTS_ENDPOINT, putDocketId), request).ConfigureAwait(false);
                // The non-generic ToResultAsync gives only success or failure; no response body is
                // read into a type.
                return await resp.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(PutDocketService), nameof(CreatePutDocketConsignmentLinksAsync));
                return DTResult.Fail(ex.Message);
            }
        }
    }
}
