/*
 * Puts a bearer access token on each outgoing request. On a 401 reply it refreshes the token once
 * and resends the request.
 */
using Obdero.Client.Infrastructure.Services.Authentication;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Authentication;

public class JwtAuthenticationHandler(IServiceProvider serviceProvider) : DelegatingHandler
{
    /// <summary>
    /// Resolved once, when the handler is constructed, so the handler keeps whichever
    /// IAuthenticationService instance the container gives out at that moment.
    /// </summary>
    private readonly IAuthenticationService _authenticationService = serviceProvider.GetRequiredService<IAuthenticationService>();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var accessTokenResult = await _authenticationService.GetAccessTokenAsync(cancellationToken).ConfigureAwait(false);
        // If no token could be obtained, the request still goes out, just without an Authorization
        // header.
        if (accessTokenResult.HasSucceeded)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessTokenResult.Value);
        }

        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        // The refresh path runs only when a token was actually sent, so a 401 on a request that
        // carried no token is returned unchanged.
        if (response.StatusCode == HttpStatusCode.Unauthorized && accessTokenResult.HasSucceeded)
        {
            var refreshTokenResult = await _authenticationService.RefreshTokenAsync().ConfigureAwait(false);
            if (refreshTokenResult.HasSucceeded)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", refreshTokenResult.Value);
                response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }

            // If the refresh fails, the original 401 goes back to the caller, so there is at most
            // one retry per request.
            return response;
        }

        return response;
    }
}
