/*
 * Login result holding a string access token and refresh token.
 */
namespace Obdero.Contracts.Frontend.Sessions.Login;

public interface ILoggedInUserTokens
{
    string AccessToken { get; }
    string RefreshToken { get; }
}
