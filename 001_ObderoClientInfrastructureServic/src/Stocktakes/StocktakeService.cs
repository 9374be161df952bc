/*
 * Client for stocktake endpoints on the authenticated ERP HTTP client: it fetches one plate's
 * observation or a job's full list, patches observations, activates and confirms a job, and
 * deletes observations for chosen plates. Every method first checks its ids locally. If any id is
 * zero or negative, it logs a warning and returns a failed result without sending a request.
 * Otherwise it sends the request and converts the response with ToResultAsync. Any exception is
 * logged and returned as a failed result carrying its message, so callers handle failure through
 * the result rather than by catching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UnobserveStocktakeStock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UpdateObservableStock;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.Stocktakes
{
    internal sealed class StocktakeService : IStocktakeService
    {
        private readonly ILogger<StocktakeService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Takes the logger and client factory directly and stores nothing else, so an instance
        /// holds no per-request state.
        /// </summary>
        public StocktakeService(ILogger<StocktakeService> logger, IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Checks both ids before returning, so all failing checks are reported in one failed
        /// result; for example, (0, 5) gives only the job message and (0, 0) gives both.
        /// </summary>
        public async Task<IResult<DTObservableStock>> GetObservableStockAsync(int stocktakeJobId, int licensePlateId, CancellationToken cancelToken = default)
        {
            // Composite format filled by string.Format; for example, job 12 and plate 345 give
            // stocktakes/12/license-plates/345.
            const string endpoint = "stocktakes/{0}/license-plates/{1}";

            try
            {
                var missingIds = new List<string>();

                // Zero and negative ids are both treated as missing.
                if (stocktakeJobId <= 0)
                    missingIds.Add("Stocktake Job ID must be provided.");
            
                if (licensePlateId <= 0)
                    missingIds.Add("License Plate ID must be provided.");

                if (!missingIds.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    // The token lets a caller abort the GET, and the resulting cancellation
                    // exception lands in the catch below.
                    var response = await httpClient.GetAsync(string.Format(endpoint, stocktakeJobId, licensePlateId), cancelToken).ConfigureAwait(false);
                    return await response.ToResultAsync<DTObservableStock>().ConfigureAwait(false);
                }
                else
                {
                    // The error list goes into the log as a structured argument, and the same list
                    // becomes the failed result's messages.
                    _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}", nameof(StocktakeService), nameof(GetObservableStockAsync), missingIds);
                    return DTResult<DTObservableStock>.Fail(missingIds);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(GetObservableStockAsync));
                return DTResult<DTObservableStock>.Fail(ex.Message);
            }
        }



        /// <summary>
        /// Only one id is involved, so validation is a single early return, with the same message
        /// GetObservableStockAsync uses for a bad job id.
        /// </summary>
        public async Task<IResult<DTObservableStockCollection>> GetObservableStockByJobIdAsync(int stocktakeJobId, CancellationToken cancelToken = default)
        {
            // The update (PATCH) and unobserve (DELETE) calls use this same path; here it is a
            // GET, so the verb alone selects the operation.
            const string endpoint = "stocktakes/{0}/license-plates";

            try
            {
                // A stocktake Job could have 0 results, or perhaps the results had not been loaded yet, 
                // but we will always request when asked
                if (stocktakeJobId <= 0)
                {
                    _logger.LogWarning("{class}.{method} Stocktake Job ID must be provided.", nameof(StocktakeService), nameof(GetObservableStockByJobIdAsync));
                    return DTResult<DTObservableStockCollection>.Fail("Stocktake Job ID must be provided.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var response = await httpClient.GetAsync(string.Format(endpoint, stocktakeJobId), cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTObservableStockCollection>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(GetObservableStockByJobIdAsync));
                return DTResult<DTObservableStockCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Only the job id is checked; updateRequest is passed on unchanged, with no local check of
        /// its contents.
        /// </summary>
        public async Task<IResult> UpdateObservableStockAsync(int stocktakeJobId, DTUpdateStocktakeObservableStockRequest updateRequest)
        {
            const string endpoint = "stocktakes/{0}/license-plates";

            try
            {
                var missingIds = new List<string>();

                if (stocktakeJobId <= 0)
                    missingIds.Add("Stocktake Job ID must be provided.");

                if (!missingIds.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    // A hand-built request message lets the JSON body travel with the PATCH verb.
                    var patchRequest = new HttpRequestMessage(new HttpMethod("PATCH"), string.Format(endpoint, stocktakeJobId))
                    {
                        Content = JsonContent.Create(updateRequest)
                    };

                    // No cancellation token is accepted or passed, so the caller cannot cancel
                    // this send.
                    var response = await httpClient.SendAsync(patchRequest).ConfigureAwait(false);
                    // The non-generic ToResultAsync yields a result without a payload, matching
                    // the IResult return type.
                    return await response.ToResultAsync().ConfigureAwait(false);
                }
                else
                {
                    _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}", nameof(StocktakeService), nameof(UpdateObservableStockAsync), missingIds);
                    return DTResult.Fail(missingIds);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(UpdateObservableStockAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Sends a body-less POST to the job's activate path; the response is converted without a
        /// payload type.
        /// </summary>
        public async Task<IResult> ActivateAsync(int stocktakeJobId)
        {
            const string endpoint = "stocktakes/{0}/activate";

            try
            {
                if (stocktakeJobId <= 0)
                {
                    _logger.LogWarning("{class}.{method} No Stocktake Job ID was provided.", nameof(StocktakeService), nameof(ActivateAsync));
                    return DTResult.Fail("Stocktake Job ID must be provided.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // Null content sends the POST with no body, so the job id in the path is the only
                // input.
                var response = await httpClient.PostAsync(string.Format(endpoint, stocktakeJobId), null).ConfigureAwait(false);
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(ActivateAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Built the same way as ActivateAsync but aimed at the confirm path; this client keeps no
        /// job state and enforces no order between the two calls.
        /// </summary>
        public async Task<IResult> ConfirmAsync(int stocktakeJobId)
        {
            const string endpoint = "stocktakes/{0}/confirm";

            try
            {
                if (stocktakeJobId <= 0)
                {
                    _logger.LogWarning("{class}.{method} No Stocktake Job ID was provided.", nameof(StocktakeService), nameof(ConfirmAsync));
                    return DTResult.Fail("Stocktake Job ID must be provided.");
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var response = await httpClient.PostAsync(string.Format(endpoint, stocktakeJobId), null).ConfigureAwait(false);
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(ConfirmAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Sends one DELETE whose JSON body lists the plate ids. A null or empty id list fails, as
        /// does a list with any id of zero or below; for example, [5, 0] fails on the 0. The job id
        /// is checked separately, so both messages can appear together.
        /// </summary>
        public async Task<IResult> UnobserveStocktakeStockAsync(int stocktakeJobId, IEnumerable<int> licensePlateIds)
        {
            const string endpoint = "stocktakes/{0}/license-plates";

            try
            {
                var missingParams = new List<string>();

                if (stocktakeJobId <= 0)
                {
                    missingParams.Add("Invalid Stocktake Job ID was provided.");
                }

                // The null test must come first, because it short-circuits before Any, which would
                // throw on null. The sequence may be enumerated twice here and again during
                // serialization, so a lazily computed sequence runs each time.
                if (licensePlateIds is null || !licensePlateIds.Any() || licensePlateIds.Any(id => id <= 0))
                {
                    missingParams.Add("Invalid License Plate IDs were provided.");
                }

                if (!missingParams.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    // A DELETE with a body needs a hand-built request message, since the plain
                    // delete helper takes no content.
                    var httpRequest = new HttpRequestMessage(HttpMethod.Delete, string.Format(endpoint, stocktakeJobId))
                    {
                        Content = JsonContent.Create(new DTUnobserveStockRequest
                        {
                            LicensePlateIds = licensePlateIds
                        })
                    };

                    // No token is passed here either; errors in sending or in converting the
                    // response fall through to the catch below.
                    var response = await httpClient.SendAsync(httpRequest).ConfigureAwait(false);
                    return await response.ToResultAsync().ConfigureAwait(false);
                }
                else
                {
                    // Logs and returns the collected messages, which number one or two.
                    _logger.LogWarning("{class}.{method} Invalid arguments were provided. Errors: {errors}", nameof(StocktakeService), nameof(UnobserveStocktakeStockAsync), missingParams);
                    return DTResult.Fail(missingParams);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(StocktakeService), nameof(UnobserveStocktakeStockAsync));
                return DTResult.Fail(ex.Message);
            }
        }
    }
}
