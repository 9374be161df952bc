/*
 * Calls the ERP user endpoints for password changes, forced resets and online-user updates. Each
 * method creates a named HttpClient from the factory, fills a route template where needed, sends
 * the request object as a JSON body and turns the response into an IResult with ToResultAsync.
 * Id-based and current-user calls use the authenticated client; the forgot-password and token
 * reset calls use the unauthenticated one. Exceptions do not escape: each is logged and returned
 * as a failed result carrying the exception message.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;
using System.Web;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.User.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;

namespace Obdero.Client.Infrastructure.Services.Api.User;

internal sealed class UserService : IUserService
{
    /// <summary>
    /// {0} takes the numeric user id; for example, userId 42 gives users/42/password.
    /// </summary>
    private const string _RESET_USER_PASSWORD_ENDPOINT = "users/{0}/password";
    /// <summary>
    /// No placeholder: the route addresses the current user rather than an id.
    /// </summary>
    private const string _CHANGE_CURRENT_USER_PASSWORD_ENDPOINT = "users/current/password";
    private const string _FORCE_PASSWORD_RESET_ENDPOINT = "users/{0}/force-password-reset";

    private const string _UPDATE_USER_ENDPOINT = "users/online-users/{0}";
    private const string _FORGOT_PASSWORD_ENDPOINT = "users/online-users/forgot-password";
    /// <summary>
    /// {0} takes the URL-encoded reset token, not a user id.
    /// </summary>
    private const string _RESET_USER_PASSWORD_USING_TOKEN_ENDPOINT = "users/online-users/{0}/password";

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<UserService> _logger;
    private readonly IServiceProvider _serviceProvider;

    public UserService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
        _logger = serviceProvider.GetRequiredService<ILogger<UserService>>();
    }

    public async Task<IResult> ResetUserPasswordAsync(int userId, DTResetPasswordRequest resetPasswordRequest)
    {
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            // string.Format inserts the id into the route, so 7 gives users/7/password.
            string endpoint = string.Format(_RESET_USER_PASSWORD_ENDPOINT, userId);

            HttpResponseMessage response = await httpClient.PutAsJsonAsync(endpoint, resetPasswordRequest).ConfigureAwait(false);

            // Non-success statuses are not thrown here; ToResultAsync turns the response into the
            // returned result.
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // The failed result carries the raw exception message, which is also logged along with
            // the exception.
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(ResetUserPasswordAsync));

            return output;
        }
    }

    public async Task<IResult> ChangeCurrentUserPasswordAsync(DTChangePasswordRequest changePasswordRequest)
    {
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            HttpResponseMessage response = await httpClient.PutAsJsonAsync(_CHANGE_CURRENT_USER_PASSWORD_ENDPOINT, changePasswordRequest).ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(ChangeCurrentUserPasswordAsync));

            return output;
        }
    }

    /// <summary>
    /// Same PUT pattern as the password reset, aimed at the force-password-reset route for the
    /// given id.
    /// </summary>
    public async Task<IResult> ForcePasswordResetAsync(int userId, DTForcePasswordResetRequest forcePasswordResetRequest)
    {
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            string endpoint = string.Format(_FORCE_PASSWORD_RESET_ENDPOINT, userId);

            HttpResponseMessage response = await httpClient.PutAsJsonAsync(endpoint, forcePasswordResetRequest).ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(ForcePasswordResetAsync));

            return output;
        }
    }

    /// <summary>
    /// Sends the update to the online-users route for this id, using the authenticated client.
    /// </summary>
    public async Task<IResult> UpdateOnlineUserAsync(int userId, DTUpdateOnlineUserRequest updateUserRequest)
    {
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);

            string endpoint = string.Format(_UPDATE_USER_ENDPOINT, userId);

            HttpResponseMessage response = await httpClient.PutAsJsonAsync(endpoint, updateUserRequest).ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(UpdateOnlineUserAsync));

            return output;
        }
    }

    /// <summary>
    /// Unlike the other methods, this one uses POST and sends no id or token in the route.
    /// </summary>
    public async Task<IResult> SendOnlineUserResetPasswordLinkAsync(DTOnlineUserResetPasswordLinkRequest onlineUserResetPasswordLinkRequest)
    {
        try
        {
            // Uses the unauthenticated client, unlike the id-based calls above.
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);

            HttpResponseMessage response = await httpClient.PostAsJsonAsync(_FORGOT_PASSWORD_ENDPOINT, onlineUserResetPasswordLinkRequest).ConfigureAwait(false);

            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(SendOnlineUserResetPasswordLinkAsync));

            return output;
        }
    }

    /// <summary>
    /// Identifies the user by the reset token in the route, not by an id, and sends it over the
    /// unauthenticated client.
    /// </summary>
    public async Task<IResult> ResetOnlineUserPasswordUsingTokenAsync(string token, DTOnlineUserResetPasswordUsingTokenRequest onlineUserResetPasswordUsingTokenRequest)
    {
        try
        {
            HttpClient httpClient = _httpClientFactory.CreateClient(HttpClientNames.UNAUTHENTICATED_ERP);

            // The token is encoded before it enters the path so characters such as '/', '+' or '='
            // cannot split or change the route; for example "a+b/c" becomes "a%2bb%2fc".
            string encodedToken = HttpUtility.UrlEncode(token);

            string endpoint = string.Format(_RESET_USER_PASSWORD_USING_TOKEN_ENDPOINT, encodedToken);

            HttpResponseMessage response = await httpClient.PutAsJsonAsync(endpoint, onlineUserResetPasswordUsingTokenRequest).ConfigureAwait(false);

            // The response is converted in the same way as in the authenticated calls.
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            IResult output = DTResult.Fail(ex.Message);
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(UserService), nameof(ResetOnlineUserPasswordUsingTokenAsync));

            return output;
        }
    }
}
