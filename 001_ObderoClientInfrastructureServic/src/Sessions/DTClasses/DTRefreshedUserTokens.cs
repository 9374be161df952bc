/*
 * IRefreshedUserTokens implementation holding the new access and refresh tokens returned by a
 * refresh.
 */
using Obdero.Contracts.Frontend.Sessions.RefreshTokens;

namespace Obdero.Client.Infrastructure.Services.Api.Sessions.DTClasses;

internal class DTRefreshedUserTokens : IRefreshedUserTokens
{
    public string AccessToken { get; set; } = null!;
    public string RefreshToken { get; set; } = null!;
}
