/*
 * Fetches and updates authentication settings over HTTP, turning every outcome into an IResult
 * instead of letting exceptions reach the caller. Both methods take an unnamed client from the
 * factory, call the relative "authentication-settings" path, and hand the response to
 * ToResultAsync, which maps status codes and error bodies. Any exception thrown along the way is
 * logged and returned as a failed result carrying the exception message. That includes a transport
 * failure and the InvalidCastException that ToResultAsync raises for an unreadable error body.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Authentication;
using Obdero.Client.Infrastructure.Services.Authentication.DTClasses;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Api.AuthenticationSettings
{
    internal sealed class AuthenticationSettingsService : IAuthenticationSettingsService
    {
        /// <summary>
        /// Resolved together with the factory in the constructor, so a missing registration fails
        /// when the service is built rather than on first call.
        /// </summary>
        private readonly ILogger<AuthenticationService> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        /// <summary>
        /// Relative path, so it resolves against the BaseAddress configured for the factory's
        /// default client.
        /// </summary>
        private const string _AUTHENTICATION_SETTING = "authentication-settings";

        public AuthenticationSettingsService(IServiceProvider serviceProvider)
        {
            _logger = serviceProvider.GetRequiredService<ILogger<AuthenticationService>>();
            _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        }

        public async Task<IResult<DTCurrentAuthenticationSettings>> GetAuthenticationSettingsAsync()
        {
            try
            {
                var client = _httpClientFactory.CreateClient();
                // A non-success status does not throw here; it becomes a failed result inside
                // ToResultAsync.
                var response = await client.GetAsync(_AUTHENTICATION_SETTING).ConfigureAwait(false);
                return await response.ToResultAsync<DTCurrentAuthenticationSettings>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var errorResult = DTResult<DTCurrentAuthenticationSettings>.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(AuthenticationService), nameof(GetAuthenticationSettingsAsync));
                return errorResult;
            }
        }

        public async Task<IResult> UpdateAuthenticationSettingsAsync(bool disableBasicAuthentication)
        {
            try
            {
                var client = _httpClientFactory.CreateClient();
                var dtRequest = new DTUpdateAuthenticationSettings
                {
                    DisableBasicAuthentication = disableBasicAuthentication
                };
                // Sends the flag as a JSON body in a PUT to the same path the GET reads.
                var response = await client.PutAsJsonAsync(_AUTHENTICATION_SETTING, dtRequest).ConfigureAwait(false);
                return await response.ToResultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var errorResult = Obdero.Client.Infrastructure.DTClasses.DTResult.Fail(ex.Message);
                _logger.LogError(ex, "Exception in {service}.{method}", nameof(AuthenticationService), nameof(UpdateAuthenticationSettingsAsync));
                return errorResult;
            }
        }
    }
}
