/*
 * Drives linehaul manifest operations over the HTTP API: arriving and departing a manifest,
 * reading driver checklists and their selections, listing manifests for a driver or fleet, and
 * creating delivery splits and allocating deliveries. Each method fills a relative path template,
 * sends the request on a fresh client from the factory, and turns the response into a result
 * through ToResultAsync. Every method catches exceptions and returns them as failed results
 * instead of throwing. The three read methods report a cancellation requested by the caller as a
 * success with no data. The class keeps no state beyond the factory and logger.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.LinehaulManifests
{
    public sealed class LinehaulManifestService : ILinehaulManifestService
    {
        /// <summary>
        /// This template is public, so code outside this class can see it. {0} takes the manifest
        /// id and {1} a second id.
        /// </summary>
        public const string CREATE_DRIVER_CHECKLIST_AND_SELECTIONS = "linehaul-manifests/{0}/driver-checklist/{1}";

        private const string _DRIVER_CHECKLISTS = "linehaul-manifests/{0}/driver-checklists";
        private const string _DRIVER_CHECKLIST_SELECTIONS = "linehaul-manifests/{0}/driver-checklists/{1}/selections";
        private const string _LINEHAUL_MANIFESTS_ARRIVE = "linehaul-manifests/{0}/arrive";
        private const string _LINEHAUL_MANIFESTS_DEPART = "linehaul-manifests/{0}/depart";
        /// <summary>
        /// The driver and fleet listing paths differ only in the segment before the id;
        /// GetLinehaulManifestsForDriverAsync picks one of them.
        /// </summary>
        private const string _LINEHAUL_MANIFESTS_FOR_DRIVER = "linehaul-manifests/for-linehaul-driver/driver/{0}";
        private const string _LINEHAUL_MANIFESTS_FOR_FLEET = "linehaul-manifests/for-linehaul-driver/fleet/{0}";
        private const string _CREATE_DELIVERY_SPLITS = "linehaul-manifests/{0}/consignments/deliveries/splits/create";
        private const string _ALLOCATE_DELIVERIES = "linehaul-manifests/{0}/consignments/deliveries/allocate";

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<LinehaulManifestService> _logger;

        public LinehaulManifestService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<LinehaulManifestService>>();
        }

        /// <summary>
        /// Posts the arrive request as JSON and returns the converted result. It is the only method
        /// here that also logs a failed result together with its errors. It takes no cancellation
        /// token, so the call runs until it completes or throws.
        /// </summary>
        public async Task<IResult> ArriveManifestAsync(int manifestId, DTManifestArriveRequest request)
        {
            try
            {
                var response = await _httpClientFactory.CreateClient()
                    .PostAsJsonAsync(string.Format(_LINEHAUL_MANIFESTS_ARRIVE, manifestId), request)
                    .ConfigureAwait(false);

                var result = await response.ToResultAsync().ConfigureAwait(false);

                if (result.HasSucceeded == false)
                {
                    _logger.LogError("Failed to arrive manifest {manifestId}. {error}", manifestId, result.Errors);
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(ArriveManifestAsync));
                return DTResult.Fail(e.Message);
            }
        }

        /// <summary>
        /// Posts the depart request as JSON with the caller's token; a successful result can carry
        /// warning text in DTManifestDepartResult.
        /// </summary>
        public async Task<IResult<Obdero.Contracts.Frontend.Freight.LinehaulManifests.IManifestDepartResult>> DepartManifestAsync(
            int manifestId,
            DTManifestDepartRequest request,
            CancellationToken cancelToken = default)
        {
            IResult<DTManifestDepartResult> result;
            try
            {
                var response = await _httpClientFactory.CreateClient()
                    .PostAsJsonAsync(string.Format(_LINEHAUL_MANIFESTS_DEPART, manifestId), request, cancelToken)
                    .ConfigureAwait(false);

                result = await response.ToResultAsync<DTManifestDepartResult>().ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // This catch takes every cancellation, whether it comes from the caller's token or
                // from an HttpClient timeout, and returns a failure without logging. The read
                // methods below instead turn the caller's own cancellation into a success.
                result = DTResult<DTManifestDepartResult>.Fail("The depart request was cancelled or timed out before the server answered.");
            }
            catch (Exception e)
            {
                result = DTResult<DTManifestDepartResult>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(DepartManifestAsync));
            }

            return result;
        }

        /// <summary>
        /// Reads every checklist recorded for a manifest as a sequence of
        /// DTDriverChecklistForManifestReturned.
        /// </summary>
        public async Task<IResult<IEnumerable<DTDriverChecklistForManifestReturned>>> GetDriverChecklistsAsync(
            int manifestId,
            CancellationToken cancelToken = default)
        {
            IResult<IEnumerable<DTDriverChecklistForManifestReturned>> result;
            try
            {
                var response = await _httpClientFactory.CreateClient()
                    .GetAsync(string.Format(_DRIVER_CHECKLISTS, manifestId), cancelToken)
                    .ConfigureAwait(false);

                result = await response.ToResultAsync<IEnumerable<DTDriverChecklistForManifestReturned>>().ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                // Because of the filter, only the caller's own cancellation lands here, and it
                // gives a successful result with null data. An HttpClient timeout also throws an
                // OperationCanceledException, but the token is not cancelled then, so it falls to
                // the general catch and is logged as a failure. Callers must check the data for
                // null even on success.
                result = DTResult<IEnumerable<DTDriverChecklistForManifestReturned>>.Succeed(null);
            }
            catch (Exception e)
            {
                result = DTResult<IEnumerable<DTDriverChecklistForManifestReturned>>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(GetDriverChecklistsAsync));
            }

            return result;
        }

        /// <summary>
        /// Works like GetDriverChecklistsAsync, with both the manifest id and the checklist id
        /// placed into the path.
        /// </summary>
        public async Task<IResult<IEnumerable<DTDriverChecklistSelectionForManifestReturned>>> GetDriverChecklistSelectionsAsync(
            int manifestId,
            int driverChecklistId,
            CancellationToken cancelToken = default)
        {
            IResult<IEnumerable<DTDriverChecklistSelectionForManifestReturned>> result;
            try
            {
                var response = await _httpClientFactory.CreateClient()
                    .GetAsync(string.Format(_DRIVER_CHECKLIST_SELECTIONS, manifestId, driverChecklistId), cancelToken)
                    .ConfigureAwait(false);

                result = await response.ToResultAsync<IEnumerable<DTDriverChecklistSelectionForManifestReturned>>().ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                // Caller cancellation again gives a success with null data, not a failure.
                result = DTResult<IEnumerable<DTDriverChecklistSelectionForManifestReturned>>.Succeed(null);
            }
            catch (Exception e)
            {
                result = DTResult<IEnumerable<DTDriverChecklistSelectionForManifestReturned>>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(GetDriverChecklistSelectionsAsync));
            }

            return result;
        }

        /// <summary>
        /// Lists manifests for a driver, or for a fleet when no usable driver id is given. Here the
        /// token has no default, so callers must pass one.
        /// </summary>
        public async Task<IResult<Obdero.Contracts.Frontend.Freight.LinehaulManifests.ForLinehaulDriver.ILinehaulManifestsForDriver>> GetLinehaulManifestsForDriverAsync(
            int? driverId,
            int? fleetId,
            CancellationToken cancelToken)
        {
            // Starts as null and is set on every path: the invalid-input branch, the HTTP call, or
            // one of the catches.
            IResult<DTLinehaulManifestsForDriver> result = null;

            try
            {
                var httpClient = _httpClientFactory.CreateClient();

                string requestUrl = null;
                // Lifted comparisons on int? are false for null, so a null id and a non-positive
                // id both skip their branch. The driver wins when both ids are valid. With
                // driverId 7 and fleetId 3 the driver path for 7 is requested. With driverId null
                // and fleetId 3 the fleet path for 3 is requested. With 0 and null the call fails.
                if (driverId > 0)
                {
                    requestUrl = string.Format(_LINEHAUL_MANIFESTS_FOR_DRIVER, driverId.Value);
                }
                else if (fleetId > 0)
                {
                    requestUrl = string.Format(_LINEHAUL_MANIFESTS_FOR_FLEET, fleetId.Value);
                }
                else
                {
                    result = DTResult<DTLinehaulManifestsForDriver>.Fail("Either Driver Id or Fleet Id must have a valid value");
                }

                // A URL exists only when one of the ids passed. In the invalid case the result
                // already holds its failure and no request is sent.
                if (!string.IsNullOrEmpty(requestUrl))
                {
                    var response = await httpClient.GetAsync(requestUrl, cancelToken).ConfigureAwait(false);
                    result = await response.ToResultAsync<DTLinehaulManifestsForDriver>().ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                result = DTResult<DTLinehaulManifestsForDriver>.Succeed(null);
            }
            catch (Exception e)
            {
                result = DTResult<DTLinehaulManifestsForDriver>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(GetLinehaulManifestsForDriverAsync));
            }

            return result;
        }

        /// <summary>
        /// Sends a POST with no body to create delivery splits for the manifest, then converts the
        /// response; this method takes no cancellation token.
        /// </summary>
        public async Task<IResult> CreateDeliverySplitsAsync(int manifestId)
        {
            try
            {
                var result = await _httpClientFactory.CreateClient()
                    .PostAsync(string.Format(_CREATE_DELIVERY_SPLITS, manifestId), null)
                    .ConfigureAwait(false);

                return await result.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(CreateDeliverySplitsAsync));
                return DTResult.Fail(e.Message);
            }
        }

        /// <summary>
        /// Follows the same body-less POST pattern as CreateDeliverySplitsAsync, against the
        /// allocate path.
        /// </summary>
        public async Task<IResult> AllocateDeliveriesAsync(int manifestId)
        {
            try
            {
                var result = await _httpClientFactory.CreateClient()
                    .PostAsync(string.Format(_ALLOCATE_DELIVERIES, manifestId), null)
                    .ConfigureAwait(false);


                return await result.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(LinehaulManifestService), nameof(AllocateDeliveriesAsync));
                return DTResult.Fail(e.Message);
            }
        }
    }
}
