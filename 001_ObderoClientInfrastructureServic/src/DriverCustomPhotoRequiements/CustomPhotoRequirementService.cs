/*
 * Calls the ERP API's driver custom photo requirement endpoints through the named
 * AUTHENTICATED_ERP HTTP client. A GET lists an entity's requirements, and a POST, PUT and DELETE
 * create, update and remove one requirement. Each method makes a client from the factory and sends
 * its request on a relative route. It turns the response into an IResult through ToResultAsync and
 * catches any exception into a failed result after logging it. The instance keeps only its
 * injected logger and factory, and holds no state between calls.
 */
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.DriverCustomPhotoRequirements.GetDriverCustomPhotoRequirements;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements
{
    internal class CustomPhotoRequirementService : ICustomPhotoRequirementService
    {
        private readonly ILogger<CustomPhotoRequirementService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Base route, relative to the named client's base address; the GET and POST send to it as
        /// is.
        /// </summary>
        private const string _DRIVER_CUSTOM_PHOTO_REQUIREMENTS = "driver-custom-photo-requirements";
        /// <summary>
        /// The doubled braces escape to a literal {0}, giving driver-custom-photo-requirements/{0}
        /// for string.Format; with requirementId 42, UpdateAsync and DeleteAsync send to
        /// driver-custom-photo-requirements/42.
        /// </summary>
        private const string _MODIFY_DRIVER_CUSTOM_PHOTO_REQUIREMENTS =
            $"{_DRIVER_CUSTOM_PHOTO_REQUIREMENTS}/{{0}}";

        public CustomPhotoRequirementService(
            ILogger<CustomPhotoRequirementService> logger, 
            IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// includeInactive defaults to false and is always sent in the query; the token reaches
        /// only the HTTP call, not the reading of the body.
        /// </summary>
        public async Task<IResult<ICustomPhotoRequirements>> GetCustomPhotoRequirementsAsync(
            int entityId, 
            bool includeInactive = false,
            CancellationToken cancelToken = default)
        {
            IResult<ICustomPhotoRequirements> result;

            try
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                // The keys come from nameof, so renaming either parameter changes the query keys
                // the server receives.
                var queryString = new NameValueCollection
                {
                    { nameof(entityId), entityId },
                    { nameof(includeInactive), includeInactive }
                }.ToQueryString();

                var httpResult = await client.GetAsync(
                    $"{_DRIVER_CUSTOM_PHOTO_REQUIREMENTS}?{queryString}",
                    cancelToken).ConfigureAwait(continueOnCapturedContext: false);

                // Reading the body, including any non-success status, is left to ToResultAsync;
                // the concrete DTCustomPhotoRequirements is named here, and callers see it only as
                // ICustomPhotoRequirements.
                result = await httpResult.ToResultAsync<DTCustomPhotoRequirements>()
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                // A cancelled token also lands here, so cancellation returns as a failed result
                // with the exception message and is logged as an error instead of being rethrown.
                result = DTResult<ICustomPhotoRequirements>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}",
                    nameof(CustomPhotoRequirementService), nameof(GetCustomPhotoRequirementsAsync));
            }

            return result;
        }

        /// <summary>
        /// Posts the request as JSON to the base route; unlike the GET, it takes no cancellation
        /// token.
        /// </summary>
        public async Task<IResult> CreateAsync(DTCreateCustomPhotoRequirementRequest request)
        {
            IResult result;

            try
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                var httpResult = await client.PostAsJsonAsync(
                    _DRIVER_CUSTOM_PHOTO_REQUIREMENTS,
                    request).ConfigureAwait(continueOnCapturedContext: false);

                result = await httpResult.ToResultAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}",
                    nameof(CustomPhotoRequirementService), nameof(CreateAsync));
            }

            return result;
        }

        /// <summary>
        /// Sends the request as JSON with PUT to the id route; the id travels only in the path.
        /// </summary>
        public async Task<IResult> UpdateAsync(int requirementId, 
            DTUpdateCustomPhotoRequirementRequest request)
        {
            IResult result;

            try
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                var route = string.Format(_MODIFY_DRIVER_CUSTOM_PHOTO_REQUIREMENTS, requirementId);

                var httpResult = await client.PutAsJsonAsync(
                    route,
                    request).ConfigureAwait(continueOnCapturedContext: false);

                result = await httpResult.ToResultAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}",
                    nameof(CustomPhotoRequirementService), nameof(UpdateAsync));
            }

            return result;
        }

        /// <summary>
        /// Sends a DELETE with no body to the same id route that UpdateAsync uses.
        /// </summary>
        public async Task<IResult> DeleteAsync(int requirementId)
        {
            IResult result;

            try
            {
                var client = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                var route = string.Format(_MODIFY_DRIVER_CUSTOM_PHOTO_REQUIREMENTS, requirementId);

                var httpResult = await client.DeleteAsync(route).ConfigureAwait(continueOnCapturedContext: false);

                result = await httpResult.ToResultAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}",
                    nameof(CustomPhotoRequirementService), nameof(DeleteAsync));
            }

            return result;
        }
    }
}
