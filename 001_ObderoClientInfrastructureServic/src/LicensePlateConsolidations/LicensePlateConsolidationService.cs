/*
 * Asks the server to move a consolidation to another storage bin and returns a plain IResult with
 * no payload. RelocateConsolidationAsync first checks both IDs locally and collects every problem
 * before deciding. Invalid input therefore never reaches the network and is logged as a warning.
 * Valid input is posted with the destination bin in the body and the consolidation ID in the path.
 * Exceptions turn into a failed result and an error log.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations.DTClasses.RelocateConsolidation;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations
{
    sealed class LicensePlateConsolidationService : ILicensePlateConsolidationService
    {
        readonly ILogger<Client.Infrastructure.Services.Api.Stocktakes.StocktakeService> _logger;
        readonly IHttpClientFactory _httpClientFactory;

        public LicensePlateConsolidationService(ILogger<Client.Infrastructure.Services.Api.Stocktakes.StocktakeService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<IResult> RelocateConsolidationAsync(int consolidationId, int destinationStorageBinId)
        {
            IResult result;

            try
            {
                // Errors are gathered instead of returning on the first one. A call with
                // consolidationId 0 and destinationStorageBinId -3 fails with both messages at
                // once, while consolidationId 0 with bin 5 fails with one.
                var arguementErrors = new List<string>();

                // Zero and negative IDs both count as not provided.
                if (consolidationId <= 0)
                {
                    arguementErrors.Add("Consolidation ID must be provided.");
                }

                if (destinationStorageBinId <= 0)
                {
                    arguementErrors.Add("Destination Storage Bin ID must be provided.");
                }

                if (!arguementErrors.Any())
                {
                    // No cancellation token is passed, so the caller cannot cancel the post once
                    // it has started.
                    var response = await _httpClientFactory.CreateClient()
                                                                    .PostAsJsonAsync($"license-plate-consolidations/{consolidationId}/relocate",
                                                                                         new DTRelocateConsolidationRequest
                                                                                         {
                                                                                             DestinationStorageBinId = destinationStorageBinId
                                                                                         })
                                                                    .ConfigureAwait(false);
                    result = await response.ToResultAsync()
                                                    .ConfigureAwait(false);
                }
                else
                {
                    // The failed result carries the whole error list, and the warning log passes
                    // the same list as a structured value.
                    result = DTResult.Fail(arguementErrors);
                    _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}",
                                       nameof(LicensePlateConsolidationService),
                                       nameof(LicensePlateConsolidationService.RelocateConsolidationAsync),
                                       arguementErrors);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the post or the conversion becomes a failure carrying its
                // message.
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}",
                                         nameof(LicensePlateConsolidationService),
                                         nameof(LicensePlateConsolidationService.RelocateConsolidationAsync));
            }

            return result;
        }
    }
}
