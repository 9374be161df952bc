/*
 * Declares password and online-user account operations: admin reset and forced reset by userId, a
 * change of the current user's own password, online-user updates, and a reset-link request paired
 * with a reset that takes a token string plus a request body.
 */
using Obdero.Client.Infrastructure.Services.Api.User.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.User
{
    public interface IUserService
    {
        Task<IResult> ResetUserPasswordAsync(int userId, DTResetPasswordRequest resetPasswordRequest);
        /// <summary>
        /// Takes no userId, unlike the other password calls here.
        /// </summary>
        Task<IResult> ChangeCurrentUserPasswordAsync(DTChangePasswordRequest changePasswordRequest);
        Task<IResult> ForcePasswordResetAsync(int userId, DTForcePasswordResetRequest forcePasswordResetRequest);
        Task<IResult> UpdateOnlineUserAsync(int userId, DTUpdateOnlineUserRequest updateUserRequest);
        Task<IResult> SendOnlineUserResetPasswordLinkAsync(DTOnlineUserResetPasswordLinkRequest onlineUserResetPasswordLinkRequest);
        Task<IResult> ResetOnlineUserPasswordUsingTokenAsync(string token, DTOnlineUserResetPasswordUsingTokenRequest onlineUserResetPasswordUsingTokenRequest);
    }
}
