/*
 * Carries just the new password string for the online-user reset-password-using-token request
 * contract.
 */
using Obdero.Contracts.Frontend.Users.OnlineUsersResetPassword;

namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses
{
    public class DTOnlineUserResetPasswordUsingTokenRequest : IOnlineUserResetPasswordUsingTokenRequest
    {
        public string NewPassword { get; set; }
    }
}
