/*
 * Wraps the warehouse ERP's docket REST endpoints in typed async calls that return result objects
 * instead of throwing. Each public method checks its ids locally, builds a relative path (from a
 * format constant or inline), sends the request through a named authenticated HttpClient, and
 * hands the response to ToResultAsync to turn it into a success or failure result. Every method
 * catches any exception, logs it with the class and method name, and returns a failed result
 * carrying the exception message. The only state shared between calls is the client factory and
 * logger set once in the constructor.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocket;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocketItems;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Dockets.GetDockets;
using Obdero.ErpShared.Enums.Docket;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using DTDocketCollection = Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.DTDocketCollection;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets
{
    /// <summary>
    /// Stateless apart from the two injected dependencies, so one instance can serve concurrent
    /// calls; each call creates its own HttpClient from the factory rather than holding one.
    /// </summary>
    internal sealed class DocketService : IDocketService
    {
        /// <summary>
        /// Route templates filled with string.Format, where {0} is the docket id, so docket 42
        /// gives "dockets/42/put-allocations". The paths are relative, so they rely on the base
        /// address of the named client they are sent through.
        /// </summary>
        private const string _PUT_ALLOCATE_ENDPOINT = "dockets/{0}/put-allocations";
        private const string _CONFIRM_DOCKET_ENDPOINT = "dockets/{0}/confirm";
        private const string _GET_PICK_ALLOCATIONS_ENDPOINT = "dockets/{0}/pick-allocations/detailed";
        /// <summary>
        /// Used by both CreatePickAllocationAsync (POST) and UnallocatePickAllocationAsync
        /// (DELETE); the HTTP method alone tells the server which operation is meant.
        /// </summary>
        private const string _PICK_ALLOCATE_ENDPOINT = "dockets/{0}/pick-allocations";
        private const string _PICK_AUTO_ALLOCATE_ITEMS_ENDPOINT = "dockets/{0}/pick-allocations/auto-allocate-items";
        private const string _PICK_AUTO_ALLOCATE_DOCKET_ENDPOINT = "dockets/{0}/pick-allocations/auto-allocate-docket";

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<DocketService> _logger;

        /// <summary>
        /// Resolves both dependencies from the provider at construction; GetRequiredService throws
        /// if either is not registered, so a missing registration fails when the service is built
        /// rather than on the first call.
        /// </summary>
        public DocketService(IServiceProvider serviceProvider)
        {
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<DocketService>>();
        }

        /// <summary>
        /// Search for dockets by warehouse and license plate
        /// </summary>
        public async Task<IResult<IDocketCollection>> SearchDocketsAsync(
         IEnumerable<int> warehouseIds,
         DocketType docketType,
         IEnumerable<int> licensePlateIds = default,
         IEnumerable<string> licensePlateNumbers = default,
         string barcode = default,
         string productCode = default,
         string sscc = default,
         string serial = default,
         string batch = default,
         string gtin8 = default, string gtin13 = default, string gtin14 = default,
         int? containerMovementId = default,
         CancellationToken cancelToken = default)
        {
            try
            {
                // The named client is created inside the try block, so a failure while creating it
                // is also logged and returned as a failed result.
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                // NameValueCollection allows repeated keys, which is how multi-valued filters such
                // as several warehouse ids are sent.
                var queryString = new NameValueCollection();
                // The null-conditional check lets callers pass null or an empty sequence for this
                // filter without adding any key.
                if (warehouseIds?.Any() == true)
                {
                    foreach (var warehouseId in warehouseIds)
                    {
                        // nameof gives the singular loop variable name, so each id is sent under
                        // the key "warehouseId"; warehouseIds [3, 7] adds warehouseId=3 and
                        // warehouseId=7.
                        queryString.Add(nameof(warehouseId), warehouseId.ToString());
                    }
                }
                // The docket type is always sent, as its underlying integer value rather than its
                // name, so the query string is never empty.
                queryString.Add(nameof(docketType), ((int)docketType).ToString());
                if (licensePlateIds?.Any() == true)
                {
                    foreach (var licensePlateId in licensePlateIds)
                    {
                        queryString.Add(nameof(licensePlateId), licensePlateId.ToString());
                    }
                }
                // License plate numbers are added as given; unlike the single string filters
                // below, blank entries inside this sequence are not skipped.
                if (licensePlateNumbers?.Any() == true)
                {
                    foreach (var licensePlateNumber in licensePlateNumbers)
                    {
                        queryString.Add(nameof(licensePlateNumber), licensePlateNumber);
                    }
                }
                // Null, empty or whitespace-only filter strings are left out entirely, so the
                // server never receives an empty filter value.
                if (!string.IsNullOrWhiteSpace(barcode))
                {
                    queryString.Add(nameof(barcode), barcode);
                }
                if (!string.IsNullOrWhiteSpace(productCode))
                {
                    queryString.Add(nameof(productCode), productCode);
                }
                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    queryString.Add(nameof(sscc), sscc);
                }
                if (!string.IsNullOrWhiteSpace(serial))
                {
                    queryString.Add(nameof(serial), serial);
                }
                if (!string.IsNullOrWhiteSpace(batch))
                {
                    queryString.Add(nameof(batch), batch);
                }
                if (!string.IsNullOrWhiteSpace(gtin8))
                {
                    queryString.Add(nameof(gtin8), gtin8);
                }
                if (!string.IsNullOrWhiteSpace(gtin13))
                {
                    queryString.Add(nameof(gtin13), gtin13);
                }
                if (!string.IsNullOrWhiteSpace(gtin14))
                {
                    queryString.Add(nameof(gtin14), gtin14);
                }
                // Added only when the nullable id has a value; a null id sends no
                // containerMovementId key at all.
                if (containerMovementId != null)
                {
                    queryString.Add(nameof(containerMovementId), containerMovementId);
                }

                // The collection is turned into the query text by the ToQueryString extension and
                // appended to the relative "dockets" path.
                var uri = $"dockets?{queryString.ToQueryString()}";
                // ConfigureAwait(false) means the code after the await does not need to resume on
                // the caller's synchronization context.
                var response = await httpClient.GetAsync(uri, cancelToken)
                    .ConfigureAwait(continueOnCapturedContext: false);

                // The response body is read as the concrete DTDocketCollection and returned under
                // the IDocketCollection result type.
                return await response.ToResultAsync<DTDocketCollection>();
            }
            catch (Exception ex)
            {
                // The exception is logged in full, but the caller only receives its message inside
                // the failed result.
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(SearchDocketsAsync));
                return DTResult<IDocketCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Get the service charges of a docket
        /// </summary>
        public async Task<IResult<DTDocketServiceCharges>> GetDocketServiceChargesAsync(
            int docketId,
            bool deviceOnly,
            CancellationToken cancelToken = default)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                var queryString = new System.Collections.Specialized.NameValueCollection();
                // bool.ToString gives "True" or "False", and that text is what the server receives
                // for deviceOnly.
                queryString.Add(nameof(deviceOnly), deviceOnly.ToString());

                // The docket id goes into the path and deviceOnly into the query, e.g. docket 12
                // with deviceOnly false becomes "dockets/12/service-charges?deviceOnly=False" if
                // ToQueryString joins pairs in the usual way.
                var uri = $"dockets/{docketId}/service-charges?{queryString.ToQueryString()}";
                var response = await httpClient.GetAsync(uri, cancelToken)
                    .ConfigureAwait(continueOnCapturedContext: false);

                return await response.ToResultAsync<DTDocketServiceCharges>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(GetDocketServiceChargesAsync));
                return DTResult<DTDocketServiceCharges>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Sets the quantity of one service charge on a docket; the new value travels in the query
        /// string, not the body, and this method takes no cancellation token.
        /// </summary>
        public async Task<IResult> UpdateDocketServiceChargeQuantityAsync(
            int docketId,
            int serviceChargeId,
            decimal quantity)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // PUT is sent with an empty string body because all the data is in the URL.
                var content = new StringContent("");

                // The decimal is formatted with the invariant culture so 2.5 is always sent as
                // "2.5", whatever the current culture's decimal separator is.
                var response = await httpClient.PutAsync($"dockets/{docketId}/service-charges/{serviceChargeId}/quantity?quantity={quantity.ToString(System.Globalization.CultureInfo.InvariantCulture)}", content)
                    .ConfigureAwait(continueOnCapturedContext: false);

                return await response.ToResultAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(UpdateDocketServiceChargeQuantityAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Sends a map of docket item id to bin id; a null bin id is a valid value in the
        /// dictionary type and is serialized as part of the request.
        /// </summary>
        public async Task<IResult<DTPutAllocationOutcomes>> AllocatePutDocketItemsAsync(
            int docketId,
            IDictionary<int, int?> docketItemIdAndBinIds)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var uri = string.Format(_PUT_ALLOCATE_ENDPOINT, docketId);

                // The dictionary is wrapped in a request object so the JSON body has a named
                // property rather than a bare object.
                var request = new DTAllocatePutDocketItemsRequest
                {
                    DocketItemIdAndBinIds = docketItemIdAndBinIds
                };

                // PostAsJsonAsync serializes the request with System.Text.Json and posts it to the
                // put-allocation route.
                var response = await httpClient.PostAsJsonAsync(uri, request)
                    .ConfigureAwait(continueOnCapturedContext: false);

                return await response.ToResultAsync<DTPutAllocationOutcomes>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(AllocatePutDocketItemsAsync));
                return DTResult<DTPutAllocationOutcomes>.Fail(ex.Message);
            }
        }

        public async Task<IResult> ConfirmDocketAsync(
            int docketId,
            bool confirmWithoutEdiResponse = false)
        {
            try
            {
                // Ids of zero or below are rejected before any HTTP call is made.
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    var uri = string.Format(_CONFIRM_DOCKET_ENDPOINT, docketId);

                    // The flag lets the caller ask the server to confirm even without an EDI
                    // response; the default false is sent explicitly in the body.
                    var request = new DTConfirmDocketRequest
                    {
                        ConfirmWithoutEdiResponse = confirmWithoutEdiResponse
                    };

                    var response = await httpClient.PostAsJsonAsync(uri, request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync();
                }

                // Reached only when docketId is zero or negative.
                return DTResult.Fail("No Docket Id has been specified");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(ConfirmDocketAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same shape as ConfirmDocketAsync, but posts to the docket's "picked" route
        /// with its own request type.
        /// </summary>
        public async Task<IResult> MarkDocketAsPickedAsync(
            int docketId,
            bool confirmWithoutEdiResponse = false)
        {
            try
            {
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    var uri = $"dockets/{docketId}/picked";

                    var request = new DTMarkPickDocketAsPickedRequest
                    {
                        ConfirmWithoutEdiResponse = confirmWithoutEdiResponse
                    };

                    var response = await httpClient.PostAsJsonAsync(uri, request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync();
                }

                return DTResult.Fail("No Docket Id has been specified");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(MarkDocketAsPickedAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the detailed pick allocations for a docket and is the only method here that
        /// handles caller cancellation separately.
        /// </summary>
        public async Task<IResult<DTDocketDetailedPickAllocationCollection>> GetPickAllocationsAsync(int docketId, CancellationToken cancelToken = default)
        {
            try
            {
                // A non-positive id fails immediately without a request.
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var uri = string.Format(_GET_PICK_ALLOCATIONS_ENDPOINT, docketId);

                    var response = await httpClient.GetAsync(uri, cancelToken)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync<DTDocketDetailedPickAllocationCollection>();
                }

                return DTResult<DTDocketDetailedPickAllocationCollection>.Fail("No Docket Id has been specified");
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                // When the caller's own token was cancelled, the method returns success with an
                // empty collection and does not log. A cancellation whose token was not triggered,
                // such as an HttpClient timeout, falls through to the general handler and is
                // logged as a failure.
                return DTResult<DTDocketDetailedPickAllocationCollection>.Succeed(new DTDocketDetailedPickAllocationCollection());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(GetPickAllocationsAsync));
                return DTResult<DTDocketDetailedPickAllocationCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Posts the caller's request object unchanged to the pick-allocation route and returns the
        /// allocations the server reports back.
        /// </summary>
        public async Task<IResult<DTPickAllocations>> CreatePickAllocationAsync(int docketId, DTCreatePickAllocationsRequest request)
        {
            try
            {
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var uri = string.Format(_PICK_ALLOCATE_ENDPOINT, docketId);

                    var response = await httpClient.PostAsJsonAsync(uri, request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync<DTPickAllocations>();
                }

                return DTResult<DTPickAllocations>.Fail("No Docket Id has been specified");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(CreatePickAllocationAsync));
                return DTResult<DTPickAllocations>.Fail(ex.Message);
            }
        }


        /// <summary>
        /// Confirms the put of a single docket item, and both ids must be positive.
        /// </summary>
        public async Task<IResult> ConfirmPutDocketItemAsync(
           int docketId,
           int docketItemId)
        {
            try
            {
                // Checks are collected rather than returned at the first failure, so with docketId
                // 0 and docketItemId 0 the caller gets both messages in one result.
                var errors = new List<string>();
                if (docketId <= 0)
                {
                    errors.Add("Docket ID must be provided.");
                }

                if (docketItemId <= 0)
                {
                    errors.Add("Docket Item ID must be provided.");
                }

                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    // The POST carries no body; the route alone identifies the item being
                    // confirmed.
                    var response = await httpClient.PostAsync($"dockets/{docketId}/docket-items/{docketItemId}/confirm-put", null)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync();
                }
                // Reached only when at least one id check failed; the whole list of messages is
                // passed to the failed result.
                return DTResult.Fail(errors);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(ConfirmPutDocketItemAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Applies a partial update to one docket item, with the same two-id validation as
        /// ConfirmPutDocketItemAsync.
        /// </summary>
        public async Task<IResult> PatchDocketItemAsync(
            int docketId,
            int docketItemId,
            DTDocketItemPatch patch)
        {
            try
            {
                var errors = new List<string>();
                if (docketId <= 0)
                {
                    errors.Add("Docket ID must be provided.");
                }

                if (docketItemId <= 0)
                {
                    errors.Add("Docket Item ID must be provided.");
                }

                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    // The PATCH method is built by name and sent through SendAsync with a JSON
                    // body created from the patch object.
                    var request = new HttpRequestMessage(new HttpMethod("PATCH"), $"dockets/{docketId}/docket-items/{docketItemId}")
                    {
                        Content = JsonContent.Create(patch)
                    };

                    var response = await httpClient.SendAsync(request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync();
                }
                return DTResult.Fail(errors);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(PatchDocketItemAsync));
                return DTResult.Fail(ex.Message);
            }
        }


        /// <summary>
        /// Removes pick allocations from a docket, and its checks return at the first failure
        /// instead of collecting messages.
        /// </summary>
        public async Task<IResult<DTPickUnallocations>> UnallocatePickAllocationAsync(int docketId, IEnumerable<int> pickAllocationIds)
        {
            try
            {
                if (docketId <= 0)
                {
                    return DTResult<DTPickUnallocations>.Fail("No Docket Id has been specified");
                }

                // Null and empty id sequences are both rejected, so the server never receives a
                // DELETE with an empty list.
                if (pickAllocationIds is null || !pickAllocationIds.Any())
                {
                    return DTResult<DTPickUnallocations>.Fail("No Pick Allocation Ids specified");
                }

                var uri = string.Format(_PICK_ALLOCATE_ENDPOINT, docketId);

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // DELETE goes to the same route used to create allocations, with the ids carried
                // in a JSON body. ToList copies the sequence into a list once for serialization.
                var httpRequest = new HttpRequestMessage(HttpMethod.Delete, uri)
                {
                    Content = JsonContent.Create(new DTUnallocatePickAllocationsRequest{PickAllocationIds = pickAllocationIds.ToList()})
                };

                var response = await httpClient
                    .SendAsync(httpRequest)
                    .ConfigureAwait(continueOnCapturedContext: false);

                return await response.ToResultAsync<DTPickUnallocations>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(UnallocatePickAllocationAsync));
                return DTResult<DTPickUnallocations>.Fail(ex.Message);
            }
        }


        /// <summary>
        /// Asks the server to allocate stock automatically for selected items of a pick docket; the
        /// request object is forwarded as given.
        /// </summary>
        public async Task<IResult<DTPickDocketItemAllocationsCollection>> AutoAllocatePickDocketItemsAsync(
            int docketId,
            DTAutoAllocatePickDocketItemsRequest request)
        {
            try
            {
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var uri = string.Format(_PICK_AUTO_ALLOCATE_ITEMS_ENDPOINT, docketId);

                    var response = await httpClient.PostAsJsonAsync(uri, request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync<DTPickDocketItemAllocationsCollection>();
                }

                return DTResult<DTPickDocketItemAllocationsCollection>.Fail("No Docket Id has been specified");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(AutoAllocatePickDocketItemsAsync));
                return DTResult<DTPickDocketItemAllocationsCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as AutoAllocatePickDocketItemsAsync, but targets the whole-docket route and a
        /// different request type, while returning the same collection type.
        /// </summary>
        public async Task<IResult<DTPickDocketItemAllocationsCollection>> AutoAllocatePickDocketAsync(
            int docketId,
            DTAutoAllocatePickDocketRequest request)
        {
            try
            {
                if (docketId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var uri = string.Format(_PICK_AUTO_ALLOCATE_DOCKET_ENDPOINT, docketId);

                    var response = await httpClient.PostAsJsonAsync(uri, request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync<DTPickDocketItemAllocationsCollection>();
                }

                return DTResult<DTPickDocketItemAllocationsCollection>.Fail("No Docket Id has been specified");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(AutoAllocatePickDocketAsync));
                return DTResult<DTPickDocketItemAllocationsCollection>.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Marks one pick allocation as picked, after checking that both ids are positive.
        /// </summary>
        public async Task<IResult> MarkPickAllocationAsPickedAsync(
            int docketId,
            int pickAllocationId)
        {
            try
            {
                // As in the other item-level methods, both id problems are gathered so one call
                // can report both.
                var errors = new List<string>();
                if (docketId <= 0)
                {
                    errors.Add("Docket ID must be provided.");
                }

                if (pickAllocationId <= 0)
                {
                    errors.Add("Pick Allocation ID must be provided.");
                }

                if (!errors.Any())
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    // A body-less POST; the docket id and allocation id in the path select the
                    // allocation.
                    var response = await httpClient.PostAsync($"dockets/{docketId}/pick-allocations/{pickAllocationId}/picked", null)
                        .ConfigureAwait(continueOnCapturedContext: false);

                    return await response.ToResultAsync();
                }
                return DTResult.Fail(errors);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(MarkPickAllocationAsPickedAsync));
                return DTResult.Fail(ex.Message);
            }
        }

        /// <summary>
        /// Cancels a docket by sending DELETE to its resource path.
        /// </summary>
        public async Task<IResult> CancelDocketAsync(int docketId)
        {
            // Unlike the other methods, the outcome is stored in a local variable and returned
            // from one place after the try/catch; every branch assigns it before the return.
            IResult result = null;
            try
            {
                if (docketId <= 0)
                {
                    // A docket id of zero or below produces this failure without any request being
                    // made.
                    result = DTResult.Fail("A valid Docket ID must be provided. It must be greater than 0.");
                }
                else
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

                    var response = await httpClient.DeleteAsync($"dockets/{docketId}")
                        .ConfigureAwait(continueOnCapturedContext: false);

                    result = await response.ToResultAsync();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(DocketService), nameof(CancelDocketAsync));
                result = DTResult.Fail(ex.Message);
            }
            // Holds either the validation failure, the mapped response, or the failure built from
            // an exception.
            return result;
        }
    }
}
