/*
 * Declares the sign-in contract: username/password or Azure AD token login against an application
 * id, logout, and access-token retrieval, refresh and validity checks, each answered through
 * IResult.
 */
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Authentication
{
    public interface IAuthenticationService
    {
        Task<IResult> LoginAsync(string username, string password, int applicationId);
        Task<IResult<string>> GetAccessTokenAsync(System.Threading.CancellationToken cancelToken = default);
        Task<IResult> LogoutAsync();
        Task<IResult<string>> LoginViaAzureADAsync(string token, int applicationId);
        Task<IResult<string>> RefreshTokenAsync();
        Task<IResult<bool>> IsTokenValidAsync();
    }
}
