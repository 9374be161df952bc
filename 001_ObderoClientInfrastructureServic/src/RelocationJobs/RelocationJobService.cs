/*
 * Calls the ERP relocation job HTTP API to read, search, create, confirm, cancel and delete
 * relocation jobs and their details. Each public method first checks its arguments locally and, if
 * any check fails, returns a failed DTResult with the messages and sends nothing. Otherwise it
 * takes the client named HttpClientNames.AUTHENTICATED_ERP from IHttpClientFactory, sends one
 * request to a relative path, and hands the response to the ToResultAsync extension to become the
 * result. Exceptions inside each method are caught, logged with the class and method name, and
 * returned as failed results carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs
{
    /// <summary>
    /// Keeps only the services resolved at construction and creates a fresh client on every call,
    /// so no request state carries over between calls; the relative paths below need the named
    /// client to have a base address, since HttpClient rejects relative URIs without one.
    /// </summary>
    internal sealed class RelocationJobService : IRelocationJobService
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogger<RelocationJobService> _logger;

        /// <summary>
        /// Path for the unconfirmed job details query, used only by
        /// GetUnconfirmedRelocationJobDetailsAsync; every other method builds its path inline.
        /// </summary>
        private const string _GET_RELOCATION_JOBS_ENDPOINT =  "relocation-jobs/details/unconfirmed";
        
        public RelocationJobService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            // GetRequiredService throws if the factory or logger is not registered, so a
            // misconfigured container fails here at construction rather than on the first call.
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
            _logger = serviceProvider.GetRequiredService<ILogger<RelocationJobService>>();
        }
        
        /// <inheritdoc />
        public async Task<IResult<DTRelocationJob>> GetRelocationJobByIdAsync(int relocationJobId, CancellationToken cancelToken = default)
        {
            try
            {
                // Only positive IDs reach the network; 0 or -5 logs a warning and returns a
                // failure without a request.
                if (relocationJobId > 0)
                {
                    var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                           .GetAsync($"relocation-jobs/{relocationJobId}",
                                                                     cancelToken)
                                                           .ConfigureAwait(false);
                    // How the status code and body become success or failure is decided entirely
                    // by ToResultAsync, not here.
                    return await response.ToResultAsync<DTRelocationJob>().ConfigureAwait(false);
                }

                string msg = "Invalid relocation job ID was provided.";
                _logger.LogWarning(msg);
                return DTResult<DTRelocationJob>.Fail(msg);
            }
            catch (Exception e)
            {
                // Cancellation through cancelToken also ends up here, because
                // OperationCanceledException is an Exception, so a cancelled lookup is logged as
                // an error and returned as a failure.
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(GetRelocationJobByIdAsync));
                return DTResult<DTRelocationJob>.Fail(e.Message);
            }
        }

        /// <inheritdoc />
        public async Task<IResult<DTRelocationJobCollection>> SearchRelocationJobsAsync(int warehouseId, string jobNumber, CancellationToken cancelToken = default)
        {
            try
            {
                // Messages are collected so every invalid argument is reported at once:
                // warehouseId 0 with a blank jobNumber returns one failure holding both messages.
                var msgs = new List<string>();

                if (warehouseId <= 0)
                {
                    string msg = "Invalid Warehouse ID was provided.";
                    msgs.Add(msg);
                    _logger.LogWarning(msg);
                }

                if (String.IsNullOrWhiteSpace(jobNumber))
                {
                    string msg = "Invalid Relocation Job ID was provided.";
                    msgs.Add(msg);
                    _logger.LogWarning(msg);
                }
                
                if (msgs.Any())
                {
                    return DTResult<DTRelocationJobCollection>.Fail(msgs);
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // Both pairs are formatted and encoded by the ToQueryString extension; warehouseId
                // is already known to be positive at this point.
                var queryString = new NameValueCollection { { "jobNumber", jobNumber }, { "warehouseId", warehouseId.ToString() }};
                var response = await httpClient.GetAsync($"relocation-jobs?{queryString.ToQueryString()}", cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTRelocationJobCollection>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(SearchRelocationJobsAsync));
                return DTResult<DTRelocationJobCollection>.Fail(e.Message);
            }
        }

        /// <inheritdoc />
        public async Task<IResult<DTRelocationJobDetails>> GetUnconfirmedRelocationJobDetailsAsync(int warehouseId, DateTime? startDate, DateTime? endDate, CancellationToken cancelToken = default)
        {
            try
            {
                // Unlike the search method, this check returns at once without logging.
                if (warehouseId <= 0)
                {
                    const string msg = "warehouseId is required";
                    return DTResult<DTRelocationJobDetails>.Fail(msg);
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                var queryString = new NameValueCollection { { "warehouseId", warehouseId.ToString() } };

                // Each date bound is optional and added only when present, in round-trip "o"
                // format: a Utc value ends in Z, a Local value carries its offset, and an
                // Unspecified value has neither, so the server sees the DateTime.Kind the caller
                // passed.
                if (startDate.HasValue)
                {
                    queryString.Add("startDate", startDate.Value.ToString("o"));
                }

                if (endDate.HasValue)
                {
                    queryString.Add("endDate", endDate.Value.ToString("o"));
                }

                // With no dates the request is just the endpoint plus warehouseId, e.g.
                // warehouseId 3 with both dates null sends only that one pair.
                string requestUri = $"{_GET_RELOCATION_JOBS_ENDPOINT}?{queryString.ToQueryString()}";
                var response = await httpClient.GetAsync(requestUri, cancelToken).ConfigureAwait(false);
                return await response.ToResultAsync<DTRelocationJobDetails>().ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                return DTResult<DTRelocationJobDetails>.Succeed(new DTRelocationJobDetails());
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(GetUnconfirmedRelocationJobDetailsAsync));
                return DTResult<DTRelocationJobDetails>.Fail(e.Message);
            }
        }
        
        /// <inheritdoc />
        public async Task<IResult<DTRelocationJobDetails>> GetRelocationJobDetailsAsync(int relocationJobId, CancellationToken cancelToken = default)
        {
            try
            {
                // Same positive-ID rule as GetRelocationJobByIdAsync, but an invalid ID returns
                // its failure without logging a warning.
                if (relocationJobId > 0)
                {
                    var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                           .GetAsync($"relocation-jobs/{relocationJobId}/details",
                                                                     cancelToken)
                                                           .ConfigureAwait(false);
                    return await response.ToResultAsync<DTRelocationJobDetails>().ConfigureAwait(false);
                }


                string msg = "Relocation Job ID is required.";
                return DTResult<DTRelocationJobDetails>.Fail(msg);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(GetRelocationJobDetailsAsync));
                return DTResult<DTRelocationJobDetails>.Fail(e.Message);
            }
        }
        
        /// <inheritdoc />
        public async Task<IResult> ConfirmJobAsync(int relocationJobId)
        {
            try
            {
                if (relocationJobId > 0)
                {
                    // Posts with a null body, so the job ID in the path is the whole request; this
                    // method takes no cancellation token, so the call runs until it completes or
                    // the client's own timeout ends it.
                    var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                           .PostAsync($"relocation-jobs/{relocationJobId}/confirm", null)
                                                           .ConfigureAwait(false);
                    // The non-generic ToResultAsync yields an IResult with no typed data, telling
                    // only success or failure.
                    return await response.ToResultAsync().ConfigureAwait(false);
                }

                string msg = "Relocation Job ID is required.";
                return DTResult.Fail(msg);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(ConfirmJobAsync));
                return DTResult.Fail(e.Message);
            }
        }
        
        /// <inheritdoc />
        public async Task<IResult<DTCreatedRelocationJob>> CreateJobAsync(string number, int warehouseId, DateTime movementDate)
        {
            try
            {
                // Unlike the lookup methods, these validation failures are logged at Error level,
                // and all three checks run before returning so every bad argument is listed.
                var msgs = new List<string>();

                if (String.IsNullOrWhiteSpace(number))
                {
                    string msg = "Invalid job number was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }

                if (warehouseId <= 0)
                {
                    string msg = "Invalid warehouse ID was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }

                // Only DateTime.MinValue, the value of default(DateTime), is treated as missing;
                // any other date, however far in the past or future, passes.
                if (movementDate == DateTime.MinValue)
                {
                    string msg = "Invalid movement date was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }
                
                if (msgs.Any())
                {
                    return DTResult<DTCreatedRelocationJob>.Fail(msgs);
                }

                var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                // PostAsJsonAsync serializes this object with System.Text.Json web defaults, so
                // property names go out camel-cased; as with the other write methods here, no
                // cancellation token is passed.
                var requestObj = new DTCreateRelocationJobRequest { JobNumber = number, WarehouseId = warehouseId, MovementDate = movementDate};
                var response = await httpClient.PostAsJsonAsync("relocation-jobs", requestObj).ConfigureAwait(false);
                return await response.ToResultAsync<DTCreatedRelocationJob>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(CreateJobAsync));
                return DTResult<DTCreatedRelocationJob>.Fail(e.Message);
            }
        }
        
        /// <inheritdoc />
        public async Task<IResult<DTCreatedRelocationJobDetails>> CreateJobDetailsAsync(int relocationJobId, DTCreateRelocationJobDetailsRequest jobDetailsToCreate)
        {
            try
            {
                var msgs = new List<string>();

                if (relocationJobId <= 0)
                {
                    string msg = "Invalid relocation job ID was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }

                // The null check comes first so the short-circuit keeps Any() from running on a
                // null request; a request whose JobDetailsToCreate is itself null makes Any()
                // throw ArgumentNullException, which the catch below turns into a failure with
                // that exception's message.
                if ((jobDetailsToCreate == null) || (!jobDetailsToCreate.JobDetailsToCreate.Any()))
                {
                    string msg = "Invalid job details were provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }
                
                if (msgs.Any())
                {
                    return DTResult<DTCreatedRelocationJobDetails>.Fail(msgs);
                }

                // The job is named only by the path, and the caller's request object is sent as
                // the body unchanged, so its JobDetailsToCreate list is serialized as given,
                // including any duplicate entries.
                var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                       .PostAsJsonAsync($"relocation-jobs/{relocationJobId}/details", jobDetailsToCreate)
                                                       .ConfigureAwait(false);
                return await response.ToResultAsync<DTCreatedRelocationJobDetails>().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(CreateJobDetailsAsync));
                return DTResult<DTCreatedRelocationJobDetails>.Fail(e.Message);
            }
        }
        

        /// <inheritdoc />
        public async Task<IResult> CancelJobAsync(int relocationJobId)
        {
            try
            {
                // Cancelling is a DELETE on the job resource itself; DeleteJobDetailAsync uses the
                // same path with /details/{id} appended to remove one detail.
                if (relocationJobId > 0)
                {
                    var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                           .DeleteAsync($"relocation-jobs/{relocationJobId}")
                                                           .ConfigureAwait(false);
                    return await response.ToResultAsync().ConfigureAwait(false);
                }

                string msg = "Relocation Job ID is required.";
                return DTResult.Fail(msg);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(CancelJobAsync));
                return DTResult.Fail(e.Message);
            }
        }
        
        /// <inheritdoc />
        public async Task<IResult> DeleteJobDetailAsync(int relocationJobId, int jobDetailId)
        {
            try
            {
                // Both IDs are checked before returning, so jobDetailId 0 with relocationJobId -1
                // yields two messages.
                var msgs = new List<string>();

                if (relocationJobId <= 0)
                {
                    string msg = "Invalid relocation job ID was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }

                if (jobDetailId <= 0)
                {
                    string msg = "Invalid job detail ID was provided.";
                    msgs.Add(msg);
                    _logger.LogError(msg);
                }
                
                if (msgs.Any())
                {
                    return DTResult.Fail(msgs);
                }

                var response = await _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP)
                                                       .DeleteAsync($"relocation-jobs/{relocationJobId}/details/{jobDetailId}")
                                                       .ConfigureAwait(false);
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(DeleteJobDetailAsync));
                return DTResult<DTCreatedRelocationJobDetails>.Fail(e.Message);
            }
        }

        /// <inheritdoc />
        public async Task<IResult<Contracts.Frontend.RelocationJobs.ReserveRelocationNumber.IReserveRelocationNumberResponse>> ReserveJobNumberAsync(int warehouseId)
        {
            try
            {
                // Only a positive warehouse ID is sent; otherwise the failure is returned without
                // logging.
                if (warehouseId > 0)
                {
                    var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
                    var requestObj = new DTReserveRelocationNumberRequest { WarehouseId = warehouseId };
                    // The request body carries just the warehouse ID; the reserved number comes
                    // back in the response's ReserveRelocationNumber string.
                    var response = await httpClient.PostAsJsonAsync("relocation-jobs/reserve-number", requestObj).ConfigureAwait(false);
                    // The response is read into the concrete DTReserveRelocationNumberResponse and
                    // returned under the contract interface type declared by the method.
                    return await response.ToResultAsync<DTReserveRelocationNumberResponse>().ConfigureAwait(false);
                }

                string msg = "Warehouse ID is required.";
                return DTResult<Contracts.Frontend.RelocationJobs.ReserveRelocationNumber.IReserveRelocationNumberResponse>.Fail(msg);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception in {class}.{method}", nameof(RelocationJobService), nameof(ReserveJobNumberAsync));
                return DTResult<Contracts.Frontend.RelocationJobs.ReserveRelocationNumber.IReserveRelocationNumberResponse>.Fail(e.Message);
            }
        }
    }
}
