/*
 * Declares token session calls: logging in with a username and password or with an Azure AD token,
 * and exchanging a refresh token.
 */
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Sessions.Login;
using Obdero.Contracts.Frontend.Sessions.RefreshTokens;

namespace Obdero.Client.Infrastructure.Services.Api.Sessions;

public interface ISessionService
{
    Task<IResult<ILoggedInUserTokens>> CreateNewLoginSessionAsync(string username, string password, int applicationId);
    /// <summary>
    /// Takes only the refresh token; no application id is passed.
    /// </summary>
    Task<IResult<IRefreshedUserTokens>> RefreshUserSessionAsync(string refreshToken);
    Task<IResult<ILoggedInUserTokens>> CreateNewLoginSessionViaAzureADAsync(string token, int applicationId);
}
