/*
 * ILoggedInUserTokens implementation holding the access and refresh tokens returned by a login.
 */
using Obdero.Contracts.Frontend.Sessions.Login;

namespace Obdero.Client.Infrastructure.Services.Api.Sessions.DTClasses;

internal class DTLoggedInUserTokens : ILoggedInUserTokens
{
    public string AccessToken { get; set; } = null!;
    public string RefreshToken { get; set; } = null!;
}
