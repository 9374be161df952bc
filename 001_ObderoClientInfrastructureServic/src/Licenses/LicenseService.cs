/*
 * Fetches the license total for one application, branch and entity over HTTP and wraps it in a
 * result. The constructor resolves a logger and an HTTP client factory from the service provider.
 * GetTotalLicensesAsync checks its ids, builds the path and query string, and hands the response
 * to ToResultAsync for conversion. Bad input and exceptions are both returned as a failed result
 * and logged.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Licenses.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Licenses
{
    internal sealed class LicenseService : ILicenseService
    {
        private readonly ILogger<LicenseService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Relative path template whose {0} is filled by the application id; the branch and entity
        /// query string is appended after it.
        /// </summary>
        private const string _APPLICATION_LICENSES = "applications/{0}/licenses";

        public LicenseService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<LicenseService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult<Obdero.Contracts.Frontend.Licenses.GetTotalLicenses.ITotalLicenses>> GetTotalLicensesAsync(
            int branchId,
            int entityId,
            Obdero.ErpShared.Enums.ApplicationId applicationId,
            CancellationToken cancelToken = default)
        {
            IResult<DTTotalLicenses> response;
            try
            {
                // All three ids must be positive. applicationId is an enum compared against zero,
                // so its default value or a negative value is rejected.
                if (branchId > 0 && entityId > 0 && applicationId > 0)
                {
                    NameValueCollection queryParameterCollection = new NameValueCollection
                    {
                        { "branchId", branchId.ToString() },
                        { "entityId", entityId.ToString() }
                    };

                    // string.Format renders the enum through its ToString, which gives the member
                    // name for a defined value, so the path carries that name rather than the
                    // number. ToResultAsync must read the response inside the using block, because
                    // disposing the response also disposes the body it converts.
                    using (var httpResponse = await _httpClientFactory.CreateClient()
                        .GetAsync($"{string.Format(_APPLICATION_LICENSES, applicationId)}?{queryParameterCollection.ToQueryString()}", cancelToken)
                        .ConfigureAwait(false))
                    {
                        response = await httpResponse
                            .ToResultAsync<DTTotalLicenses>()
                            .ConfigureAwait(false);
                    }
                }
                else
                {
                    response = DTResult<DTTotalLicenses>.Fail("At least one required parameter is missing. Please ensure you pass in the Application, Branch and Entity ids.");
                    _logger.LogWarning("At least one required parameter is missing. Please ensure you pass in the Application, Branch and Entity ids. (ApplicationId = {applicationId}, BranchId = {branchId}, EntityId = {EntityId})", applicationId, branchId, entityId);
                }
            }
            catch (Exception exception)
            {
                // Any exception, including cancellation from the token, ends here as a failed
                // result carrying the exception message.
                response = DTResult<DTTotalLicenses>.Fail(exception.Message);
                _logger.LogError(exception, "Exception in {service}.{method}", nameof(LicenseService), nameof(GetTotalLicensesAsync));
            }

            return response;
        }
    }
}
