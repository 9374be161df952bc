/*
 * Pairs a new password with a LegacyUserType for the reset-a-user's-password contract; the enum
 * takes its zero value when unset.
 */
using Obdero.ErpShared.Enums;

namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses
{
    public class DTResetPasswordRequest : Obdero.Contracts.Frontend.Users.ResetAUsersPassword.IResetPasswordRequest
    {
        public string NewPassword { get; set; }

        public LegacyUserType LegacyUserType { get; set; }
    }
}
