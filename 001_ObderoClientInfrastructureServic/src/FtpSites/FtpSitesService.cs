/*
 * Reads FTP sites from the HTTP API, either one by id or all of them, and returns result objects
 * instead of throwing. Each call creates a client from the factory, sends a GET on a relative path
 * and converts the response with ToResultAsync. Exceptions, cancellation included, are logged and
 * returned as failed results carrying the exception message.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.FtpSites.DTClasses.GetFtpSite;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Ftp.GetFtpSites;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.FtpSites
{
    internal class FtpSitesService : IFtpSitesService
    {
        private const string _GET_FTP_SITE_BY_ID = "ftp-sites/{0}";
        /// <summary>
        /// The whole query string fills {0} here; no route value is involved.
        /// </summary>
        private const string _GET_FTP_SITE = "ftp-sites?{0}";

        /// <summary>
        /// Protected, so subclasses that override the virtual by-id read can log through it.
        /// </summary>
        protected readonly ILogger<FtpSitesService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public FtpSitesService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<FtpSitesService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public virtual async Task<IResult<IFtpSite>> GetFtpSiteByIdAsync(int ftpSiteId, CancellationToken cancelToken = default)
        {
            try
            {
                // An id of zero or below returns a failed result without sending any HTTP request.
                if (ftpSiteId > 0)
                {
                    HttpClient httpClient = _httpClientFactory.CreateClient();
                    HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(string.Format(_GET_FTP_SITE_BY_ID, ftpSiteId), cancelToken).ConfigureAwait(false);
                    // The concrete DTFtpSite result is returned as the IResult<IFtpSite> that the
                    // method declares.
                    return await httpResponseMessage.ToResultAsync<DTFtpSite>().ConfigureAwait(false);
                }
                return DTResult<IFtpSite>.Fail("Ftp Site ID must be provided.");
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Exception in {class}.{method}", nameof(FtpSitesService), nameof(GetFtpSiteByIdAsync));
                return DTResult<IFtpSite>.Fail(exception.Message);
            }
        }

        public async Task<IResult<IFtpSites>> GetFtpSitesAsync(bool includeInactive, CancellationToken cancelToken = default)
        {
            try
            {
                HttpClient httpClient = _httpClientFactory.CreateClient();
                // includeInactive is always sent, as True or False from bool.ToString.
                var nameValueCollection = new NameValueCollection() { { nameof(includeInactive), includeInactive.ToString() } };
                HttpResponseMessage httpResponseMessage = await httpClient.GetAsync(string.Format(_GET_FTP_SITE, nameValueCollection.ToQueryString()), cancelToken).ConfigureAwait(false);
                return await httpResponseMessage.ToResultAsync<DTFtpSites>().ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Exception in {class}.{method}", nameof(FtpSitesService), nameof(GetFtpSitesAsync));
                return DTResult<IFtpSites>.Fail(exception.Message);
            }
        }
    }
}
