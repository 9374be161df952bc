/*
 * Declares the async contract for reading the current authentication settings and for turning
 * basic authentication on or off, with each result wrapped in an IResult.
 */
using Obdero.Client.Infrastructure.Services.Authentication.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.AuthenticationSettings;

public interface IAuthenticationSettingsService
{
    Task<IResult<DTCurrentAuthenticationSettings>> GetAuthenticationSettingsAsync();
    Task<IResult> UpdateAuthenticationSettingsAsync(bool disableBasicAuthentication);
}
