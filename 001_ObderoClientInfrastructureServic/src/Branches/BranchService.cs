/*
 * Wraps three branch REST calls behind IBranchService: list branches, fetch one branch and update
 * one branch. Each method takes a client from the injected IHttpClientFactory, fills a relative
 * route template with string.Format, sends the request and turns the response into an IResult
 * through ToResultAsync. Any exception, including a cancelled token, is logged and returned as a
 * failed DTResult carrying the exception message, so callers inspect the result instead of
 * catching. The only state is the logger and the factory, so the methods can be called in any
 * order.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Branches;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Branches
{
    internal sealed class BranchService : IBranchService
    {
        /// <summary>
        /// string.Format renders the bool as True or False, so includeInactive false yields
        /// branches?includeInactive=False.
        /// </summary>
        private const string _GET_BRANCHES = "branches?includeInactive={0}";
        private const string _GET_BRANCH = "branches/{0}";
        /// <summary>
        /// Same route text as _GET_BRANCH; only the PUT verb marks the call as an update.
        /// </summary>
        private const string _UPDATE_BRANCH = "branches/{0}";

        private readonly ILogger<BranchService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// GetRequiredService throws when the logger or the factory is not registered, so
        /// construction fails at once rather than on the first call.
        /// </summary>
        public BranchService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<BranchService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult<IBranches>> GetBranchesAsync(bool includeInactive = false, CancellationToken cancelToken = default)
        {
            IResult<IBranches> result;
            try
            {
                // The empty name is the factory's default client name; the relative routes only
                // resolve if that client has a base address, otherwise the send throws and the
                // catch returns a failure.
                var httpClient = _httpClientFactory.CreateClient("");
                // The using disposes the response when the try block ends, after ToResultAsync has
                // finished with it.
                using var response = await httpClient.GetAsync(string.Format(_GET_BRANCHES, includeInactive), cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTBranches>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IBranches>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(BranchService), nameof(GetBranchesAsync));
            }

            return result;
        }

        public async Task<IResult<IBranch>> GetBranchAsync(int branchId, CancellationToken cancelToken = default)
        {
            IResult<IBranch> result;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");
                // With branchId 42 the request goes to branches/42.
                using var response = await httpClient.GetAsync(string.Format(_GET_BRANCH, branchId), cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync<DTBranch>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult<IBranch>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(BranchService), nameof(GetBranchAsync));
            }

            return result;
        }

        public async Task<IResult> UpdateBranchAsync(int branchId, DTUpdateBranchRequest updateBranchRequest, CancellationToken cancelToken = default)
        {
            IResult result = null!;
            try
            {
                var httpClient = _httpClientFactory.CreateClient("");
                // The request object becomes the JSON body of a PUT to branches/{branchId}.
                var response = await httpClient.PutAsJsonAsync(string.Format(_UPDATE_BRANCH, branchId), updateBranchRequest, cancelToken).ConfigureAwait(false);
                result = await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                result = DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {class}.{method}", nameof(BranchService), nameof(UpdateBranchAsync));
            }

            return result;
        }
    }
}
