/*
 * Logs the user in, keeps the access and refresh tokens in storage, renews them and judges whether
 * the stored access token has expired. Login and refresh go to ISessionService and, on success,
 * StoreTokensAsync writes both tokens; GetAccessTokenAsync, IsTokenValidAsync and LogoutAsync work
 * only on the stored values. Refreshes are serialized by a one-slot semaphore, so two callers
 * cannot both send the same refresh token.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.Sessions;
using Obdero.Client.Infrastructure.Services.Storage;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace Obdero.Client.Infrastructure.Services.Authentication;

/// <summary>
/// Holds the user's tokens in IStorageService. A singleton, so it opens a scope for the scoped
/// ISessionService on each call.
/// </summary>
internal sealed class AuthenticationService : IAuthenticationService
{
    /// <summary>
    /// Storage keys for the two tokens; StoreTokensAsync, LogoutAsync and every reader must use
    /// these same keys.
    /// </summary>
    private const string _ACCESS_TOKEN_KEY = "obdero.accessToken";
    private const string _REFRESH_TOKEN_KEY = "obdero.refreshToken";

    private readonly ILogger<AuthenticationService> _logger;
    private readonly IServiceProvider _serviceProvider;
    private readonly IStorageService _storageService;
    /// <summary>
    /// Shared by all callers of this instance and held across the token read, the refresh call and
    /// the store.
    /// </summary>
    private readonly SemaphoreSlim _refreshLock = new(1, 1);

    public AuthenticationService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _logger = serviceProvider.GetRequiredService<ILogger<AuthenticationService>>();
        _storageService = serviceProvider.GetRequiredService<IStorageService>();
    }

    public async Task<IResult> LoginAsync(string username, string password, int applicationId)
    {
        try
        {
            using var scope = _serviceProvider.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<ISessionService>().CreateNewLoginSessionAsync(username, password, applicationId).ConfigureAwait(false);
            // Tokens are written only on success; a failed login leaves any earlier tokens in
            // storage.
            if (result.HasSucceeded)
            {
                await StoreTokensAsync(result.Value.AccessToken, result.Value.RefreshToken).ConfigureAwait(false);
            }

            // The session result is returned as is, so callers see its status code and errors.
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(AuthenticationService), nameof(LoginAsync));
            return DTResult.Fail(ex.Message);
        }
    }

    public async Task<IResult<string>> LoginViaAzureADAsync(string token, int applicationId)
    {
        try
        {
            using var scope = _serviceProvider.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<ISessionService>().CreateNewLoginSessionViaAzureADAsync(token, applicationId).ConfigureAwait(false);
            if (!result.HasSucceeded)
            {
                // The failed result holds tokens, not a string, so its status code, errors and
                // trace id are copied into a new result of the return type.
                return new DTResult<string> { StatusCode = result.StatusCode, Errors = result.Errors, TraceId = result.TraceId };
            }

            await StoreTokensAsync(result.Value.AccessToken, result.Value.RefreshToken).ConfigureAwait(false);
            // Callers get the new access token directly; the refresh token stays only in storage.
            return DTResult<string>.Succeed(result.Value.AccessToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(AuthenticationService), nameof(LoginViaAzureADAsync));
            return DTResult<string>.Fail(ex.Message);
        }
    }

    public async Task<IResult<string>> GetAccessTokenAsync(CancellationToken cancelToken = default)
    {
        // No try block, so a storage exception reaches the caller. Only presence is checked, not
        // expiry; IsTokenValidAsync does that.
        var accessToken = await _storageService.GetItemAsync<string>(_ACCESS_TOKEN_KEY).ConfigureAwait(false);
        return string.IsNullOrWhiteSpace(accessToken)
            ? DTResult<string>.Fail("Not logged in.")
            : DTResult<string>.Succeed(accessToken);
    }

    /// <summary>
    /// One refresh at a time; the new pair of tokens replaces the old one.
    /// </summary>
    public async Task<IResult<string>> RefreshTokenAsync()
    {
        try
        {
            using (await _refreshLock.UseWaitAsync().ConfigureAwait(false))
            {
                // Read inside the lock, so a caller that waited gets the token stored by the
                // refresh before it, not the one that refresh already sent.
                var refreshToken = await _storageService.GetItemAsync<string>(_REFRESH_TOKEN_KEY).ConfigureAwait(false);
                if (string.IsNullOrWhiteSpace(refreshToken))
                {
                    return DTResult<string>.Fail("Not logged in.");
                }

                using var scope = _serviceProvider.CreateScope();
                var result = await scope.ServiceProvider.GetRequiredService<ISessionService>().RefreshUserSessionAsync(refreshToken).ConfigureAwait(false);
                if (!result.HasSucceeded)
                {
                    return new DTResult<string> { StatusCode = result.StatusCode, Errors = result.Errors, TraceId = result.TraceId };
                }

                await StoreTokensAsync(result.Value.AccessToken, result.Value.RefreshToken).ConfigureAwait(false);
                return DTResult<string>.Succeed(result.Value.AccessToken);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(AuthenticationService), nameof(RefreshTokenAsync));
            return DTResult<string>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Clears local storage only; no call tells the server to end the session.
    /// </summary>
    public async Task<IResult> LogoutAsync()
    {
        await _storageService.RemoveItemAsync(_ACCESS_TOKEN_KEY).ConfigureAwait(false);
        await _storageService.RemoveItemAsync(_REFRESH_TOKEN_KEY).ConfigureAwait(false);
        return DTResult.Succeed();
    }

    /// <summary>
    /// Valid while an access token is held and its "exp" claim (Unix seconds) has not passed.
    /// </summary>
    public async Task<IResult<bool>> IsTokenValidAsync()
    {
        try
        {
            var accessToken = await _storageService.GetItemAsync<string>(_ACCESS_TOKEN_KEY).ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                return DTResult<bool>.Succeed(false);
            }

            // The JWT payload is the second dot-separated part, in base64url; swapping - and _
            // back to + and / makes it plain base64. A token with no dot throws here and ends as a
            // failed result, not false.
            var payload = accessToken.Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of four: a 22-character payload gets (4 - 22 % 4) % 4 = 2 "=", a
            // 24-character one gets (4 - 0) % 4 = 0.
            using var claims = JsonDocument.Parse(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=')));
            // A token without exp counts as valid; an exp equal to the current second is already
            // invalid, and a non-integer exp throws into the catch.
            var valid = !claims.RootElement.TryGetProperty("exp", out var exp)
                || DateTimeOffset.FromUnixTimeSeconds(exp.GetInt64()) > DateTimeOffset.UtcNow;
            return DTResult<bool>.Succeed(valid);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(AuthenticationService), nameof(IsTokenValidAsync));
            return DTResult<bool>.Fail(ex.Message);
        }
    }

    private async Task StoreTokensAsync(string accessToken, string refreshToken)
    {
        // The access token is written before the refresh token, in two separate calls.
        await _storageService.SetItemAsync(_ACCESS_TOKEN_KEY, accessToken).ConfigureAwait(false);
        await _storageService.SetItemAsync(_REFRESH_TOKEN_KEY, refreshToken).ConfigureAwait(false);
    }
}
