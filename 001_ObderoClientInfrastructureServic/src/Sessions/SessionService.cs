/*
 * Starts and renews user sessions on the ERP API: password login, Azure AD token login and
 * refresh-token renewal, each a JSON POST to its own route under sessions. Login replies are read
 * as DTLoggedInUserTokens and refresh replies as DTRefreshedUserTokens; AuthenticationService
 * stores the tokens these return. Exceptions are logged with class and method name and returned as
 * failed results holding the message. None of the calls takes a cancellation token.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Sessions.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Sessions.Login;
using Obdero.Contracts.Frontend.Sessions.RefreshTokens;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace Obdero.Client.Infrastructure.Services.Api.Sessions;

/// <summary>
/// Uses the unauthenticated client: these calls are how a token is got, so they must not go
/// through the JWT handler.
/// </summary>
internal sealed class SessionService : ISessionService
{
    /// <summary>
    /// Password login posts to the bare collection route.
    /// </summary>
    private const string _LOGIN_ENDPOINT = "sessions";
    private const string _LOGIN_AZURE_AD_ENDPOINT = "sessions/azure-ad";
    private const string _REFRESH_ENDPOINT = "sessions/refresh";

    private readonly ILogger<SessionService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public SessionService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<SessionService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    public async Task<IResult<ILoggedInUserTokens>> CreateNewLoginSessionAsync(string username, string password, int applicationId)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // The anonymous body is serialized with web defaults, so its fields go out in camel
            // case as username, password and applicationId.
            using var response = await httpClient.PostAsJsonAsync(_LOGIN_ENDPOINT, new { Username = username, Password = password, ApplicationId = applicationId }).ConfigureAwait(false);
            return await response.ToResultAsync<DTLoggedInUserTokens>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SessionService), nameof(CreateNewLoginSessionAsync));
            return DTResult<ILoggedInUserTokens>.Fail(ex.Message);
        }
    }

    public async Task<IResult<ILoggedInUserTokens>> CreateNewLoginSessionViaAzureADAsync(string token, int applicationId)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // The Azure AD token is passed on as it is, alongside the application id.
            using var response = await httpClient.PostAsJsonAsync(_LOGIN_AZURE_AD_ENDPOINT, new { Token = token, ApplicationId = applicationId }).ConfigureAwait(false);
            return await response.ToResultAsync<DTLoggedInUserTokens>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SessionService), nameof(CreateNewLoginSessionViaAzureADAsync));
            return DTResult<ILoggedInUserTokens>.Fail(ex.Message);
        }
    }

    public async Task<IResult<IRefreshedUserTokens>> RefreshUserSessionAsync(string refreshToken)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);
            // The body carries only the refresh token; AuthenticationService reads it from storage
            // under its lock before calling this.
            using var response = await httpClient.PostAsJsonAsync(_REFRESH_ENDPOINT, new { RefreshToken = refreshToken }).ConfigureAwait(false);
            // The reply uses a different contract from login, though DTRefreshedUserTokens holds
            // the same two token fields.
            return await response.ToResultAsync<DTRefreshedUserTokens>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(SessionService), nameof(RefreshUserSessionAsync));
            return DTResult<IRefreshedUserTokens>.Fail(ex.Message);
        }
    }
}
