/*
 * Token refresh result with the same access and refresh token pair.
 */
namespace Obdero.Contracts.Frontend.Sessions.RefreshTokens;

public interface IRefreshedUserTokens
{
    string AccessToken { get; }
    string RefreshToken { get; }
}
