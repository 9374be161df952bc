/*
 * Wraps the pick allocation HTTP API on the client side. Each public method may check its
 * arguments, then creates an HttpClient from the factory and sends a JSON, empty or GET request to
 * a relative pick-allocations path. The response is turned into an IResult through ToResultAsync.
 * Each method runs its work in a try block, so any exception, including cancellation, is logged as
 * an error and returned as a failed result carrying the exception message. Argument problems also
 * come back as failed results, and no request is sent. No state is kept between calls besides the
 * injected logger and factory.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.ConfirmPickAllocations;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetPickAllocationsForMeasure;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.GetSubstitutableStock;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations
{
    using Obdero.Contracts.Frontend.PickAllocations;

    /// <summary>
    /// Sealed and internal; other code reaches it through IPickAllocationService.
    /// </summary>
    internal sealed class PickAllocationService : IPickAllocationService
    {
        #region Members

        /// <summary>
        /// Only the detailed search path is held in a constant; the other endpoint paths are
        /// written inline in their methods.
        /// </summary>
        private const string _SEARCH_PICK_ALLOCATIONS_DETAILED = "pick-allocations/get-detailed";

        private readonly ILogger<PickAllocationService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        #endregion

        #region Constructor

        /// <summary>
        /// Neither argument is checked for null here.
        /// </summary>
        public PickAllocationService(
            ILogger<PickAllocationService> logger,
            IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the serial on one allocation with a PUT to pick-allocations/{id}/serial. Both
        /// checks run before deciding, so every problem is reported together: id 0 with a blank
        /// serial gives one failed result with two messages and sends no request.
        /// </summary>
        public async Task<IResult> UpdatePickAllocationSerialAsync(int pickAllocationId, string serial)
        {
            IResult result;

            try
            {
                var validationErrors = new List<string>();

                if (pickAllocationId <= 0)
                {
                    validationErrors.Add("Pick Allocation ID must be provided.");
                }

                // IsNullOrWhiteSpace rejects null, empty and spaces-only serials.
                if (string.IsNullOrWhiteSpace(serial))
                {
                    validationErrors.Add("Serial Number must be provided.");
                }

                if (!validationErrors.Any())
                {
                    // Each call takes a new client from IHttpClientFactory; relative paths like
                    // this one need a BaseAddress on that client, otherwise the send throws and
                    // the catch turns it into a failed result.
                    var client = _httpClientFactory.CreateClient();

                    var putResult = await client.PutAsJsonAsync($"pick-allocations/{pickAllocationId}/serial", new DTUpdatePickAllocationSerialRequest()
                    {
                        Serial = serial
                    }).ConfigureAwait(false);

                    // No status check happens here, so every response is handed to ToResultAsync
                    // whatever its status code; ConfigureAwait(false) avoids resuming on the
                    // caller's synchronization context.
                    result = await putResult.ToResultAsync().ConfigureAwait(false);
                }
                else
                {
                    result = DTResult.Fail(validationErrors);
                }
            }
            catch (Exception e)
            {
                // e.Message becomes the failure text, and the full exception goes to the error log
                // with the class and method names as structured fields.
                result = DTResult.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(UpdatePickAllocationSerialAsync));
            }

            return result;
        }

        /// <summary>
        /// Performs no argument checks; the request object is sent exactly as given.
        /// </summary>
        public async Task<IResult<DTPickAllocationSearchResults>> SearchPickAllocationsAsync(DTPickAllocationSearchRequest request, CancellationToken cancelToken = default)
        {
            IResult<DTPickAllocationSearchResults> result;

            try
            {
                var client = _httpClientFactory.CreateClient();

                // The token is passed only to the send; if it is cancelled, the resulting
                // OperationCanceledException is caught below and reported as a failed result
                // instead of being rethrown.
                var getResult = await client.PostAsJsonAsync(_SEARCH_PICK_ALLOCATIONS_DETAILED, request, cancelToken).ConfigureAwait(false);

                // The body is read into the concrete DTPickAllocationSearchResults type, so
                // callers get both the list and the interface view.
                result = await getResult.ToResultAsync<DTPickAllocationSearchResults>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                result = DTResult<DTPickAllocationSearchResults>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(SearchPickAllocationsAsync));
            }

            return result;
        }

        /// <summary>
        /// Asks the server to substitute the given allocations with a POST to
        /// pick-allocations/substitute. Unlike ConfirmAsync, it does not check individual ids, so
        /// ids [0, 7] with plate 3 are sent as they are. Only a null or empty list, or a plate id
        /// of 0 or less, is rejected, and both errors can be reported at once.
        /// </summary>
        public async Task<IResult<DTSubstitutedPickAllocationCollection>> SubstituteAsync(IEnumerable<int> pickAllocationIds, int licensePlateId)
        {
            IResult<DTSubstitutedPickAllocationCollection> result;

            try
            {
                var validationErrors = new List<string>();

                // Any() enumerates the sequence here and serialization enumerates it again, so a
                // lazily computed sequence runs twice.
                if (pickAllocationIds == null || !pickAllocationIds.Any())
                {
                    validationErrors.Add("Pick Allocation ID must be provided.");
                }

                if (licensePlateId <= 0)
                {
                    validationErrors.Add("License Plate ID must be provided.");
                }

                if (!validationErrors.Any())
                {
                    var client = _httpClientFactory.CreateClient();

                    // The method takes no cancellation token, so the caller cannot cancel this
                    // request.
                    var getResult = await client.PostAsJsonAsync("pick-allocations/substitute", new DTSubstitutePickAllocationsRequest()
                    {
                        PickAllocationIds = pickAllocationIds,
                        LicensePlateId = licensePlateId
                    }).ConfigureAwait(false);

                    result = await getResult.ToResultAsync<DTSubstitutedPickAllocationCollection>().ConfigureAwait(false);
                }
                else
                {
                    // The collected messages become the failure, and unlike the exception path
                    // nothing is logged.
                    result = DTResult<DTSubstitutedPickAllocationCollection>.Fail(validationErrors);
                }
            }
            catch (Exception e)
            {
                result = DTResult<DTSubstitutedPickAllocationCollection>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(SubstituteAsync));
            }

            return result;
        }

        /// <summary>
        /// Fetches measure data for a set of license plates by posting their ids to
        /// pick-allocations/get-measured. A null or empty list gives a failed result logged at
        /// warning level, while thrown exceptions are logged at error level. Individual ids are not
        /// checked.
        /// </summary>
        public async Task<IResult<DTPickAllocationForMeasureCollection>> GetPickAllocationsForMeasureAsync(IEnumerable<int> licensePlateIds, CancellationToken cancelToken = default)
        {
            IResult<DTPickAllocationForMeasureCollection> result;

            try
            {
                if (licensePlateIds is null || !licensePlateIds.Any())
                {
                    result = DTResult<DTPickAllocationForMeasureCollection>.Fail("Invalid License Plate IDs were provided.");
                    _logger.LogWarning("{class}.{method} Invalid License Plate IDs were provided when getting Pick Allocations for Measure.", nameof(PickAllocationService), nameof(GetPickAllocationsForMeasureAsync));
                }
                else
                {
                    var client = _httpClientFactory.CreateClient();

                    var getResult = await client.PostAsJsonAsync("pick-allocations/get-measured", new DTGetPickAllocationsForMeasureRequest()
                    {
                        LicensePlateIds = licensePlateIds
                    }, cancelToken).ConfigureAwait(false);

                    // The token is not passed to ToResultAsync, so cancellation covers only the
                    // send, not reading the response.
                    result = await getResult.ToResultAsync<DTPickAllocationForMeasureCollection>().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                result = DTResult<DTPickAllocationForMeasureCollection>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(GetPickAllocationsForMeasureAsync));
            }

            return result;
        }

        /// <summary>
        /// Marks one allocation as measured with a bodyless POST to pick-allocations/{id}/measure;
        /// an id of 0 or below fails early with a warning and sends no request.
        /// </summary>
        public async Task<IResult> MeasureAsync(int pickAllocationId)
        {
            IResult result;

            try
            {
                if (pickAllocationId <= 0)
                {
                    result = DTResult.Fail("Invalid Pick Allocation ID was provided.");
                    _logger.LogWarning("{class}.{method} Invalid Pick Allocation ID was provided when marking a Pick Allocation as Measured.", nameof(PickAllocationService), nameof(MeasureAsync));
                }
                else
                {
                    var client = _httpClientFactory.CreateClient();

                    // Null content sends a POST with no body, so the id in the path is the only
                    // input the server receives.
                    var putResult = await client.PostAsync($"pick-allocations/{pickAllocationId}/measure", null).ConfigureAwait(false);

                    result = await putResult.ToResultAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                result = DTResult.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(MeasureAsync));
            }

            return result;
        }

        /// <summary>
        /// Mirrors MeasureAsync but posts to pick-allocations/{id}/remove-measure, with the same id
        /// check, warning log and exception handling.
        /// </summary>
        public async Task<IResult> UnmeasureAsync(int pickAllocationId)
        {
            IResult result;

            try
            {
                if (pickAllocationId <= 0)
                {
                    result = DTResult.Fail("Invalid Pick Allocation ID was provided.");
                    _logger.LogWarning("{class}.{method} Invalid Pick Allocation ID was provided when marking a Pick Allocation as Unmeasured.", nameof(PickAllocationService), nameof(UnmeasureAsync));
                }
                else
                {
                    var client = _httpClientFactory.CreateClient();

                    var putResult = await client.PostAsync($"pick-allocations/{pickAllocationId}/remove-measure", null).ConfigureAwait(false);

                    result = await putResult.ToResultAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                result = DTResult.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(UnmeasureAsync));
            }

            return result;
        }

        /// <summary>
        /// Confirms a batch of allocations in one POST to pick-allocations/confirm. This is the
        /// strictest check in the service: the list must be non-null and non-empty, and every id
        /// must be above 0. So [4, 0, 9] fails as a whole and sends nothing.
        /// </summary>
        public async Task<IResult> ConfirmAsync(IEnumerable<int> pickAllocationIds)
        {
            IResult result;

            try
            {
                // The conditions short-circuit left to right, so Any() is never called on a null
                // list; the per-id check walks the sequence again.
                if (pickAllocationIds is null || !pickAllocationIds.Any() || pickAllocationIds.Any(id => id <= 0))
                {
                    result = DTResult.Fail("Invalid Pick Allocation IDs were provided.");
                    _logger.LogWarning("{class}.{method} Invalid Pick Allocation IDs were provided whilst confirming Pick Allocations.", nameof(PickAllocationService), nameof(ConfirmAsync));
                }
                else
                {
                    var client = _httpClientFactory.CreateClient();

                    var postResult = await client.PostAsJsonAsync("pick-allocations/confirm", new DTConfirmPickAllocationsRequest()
                    {
                        PickAllocationIds = pickAllocationIds
                    }).ConfigureAwait(false);

                    result = await postResult.ToResultAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                result = DTResult.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(ConfirmAsync));
            }

            return result;
        }

        /// <summary>
        /// Lists stock that could replace an allocation's stock, using a GET with the id in the
        /// path and the optional override in the query string. The id is not checked, so 0 or a
        /// negative id is sent as it is.
        /// </summary>
        public async Task<IResult<ISubstitutableStockCollection>> GetSubstitutableStockAsync(int pickAllocationId, int? overrideMinimumAvailableBaseQuantity = null, CancellationToken cancelToken = default)
        {
            IResult<ISubstitutableStockCollection> result;

            try
            {
                var client = _httpClientFactory.CreateClient();

                // A null override interpolates as an empty string: id 42 with no override requests
                // pick-allocations/42/substitutable-stock?overrideMinimumAvailableBaseQuantity=,
                // while an override of 5 ends with =5.
                var getResult = await client.GetAsync($"pick-allocations/{pickAllocationId}/substitutable-stock?overrideMinimumAvailableBaseQuantity={overrideMinimumAvailableBaseQuantity}", cancelToken).ConfigureAwait(false);

                // The response is read as the internal DTSubstitutableStockCollection and returned
                // under the ISubstitutableStockCollection result type that the method declares.
                result = await getResult.ToResultAsync<DTSubstitutableStockCollection>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Unlike the other typed methods, the failure here uses the interface type
                // argument, matching this method's declared result type.
                result = DTResult<ISubstitutableStockCollection>.Fail(e.Message);
                _logger.LogError(e, "Exception in {class}.{method}", nameof(PickAllocationService), nameof(GetSubstitutableStockAsync));
            }

            return result;
        }

        #endregion
    }
}
