/*
 * Request body for forcing a password reset; it carries only the legacy user type.
 */
using Obdero.Contracts.Frontend.Users.ForcePasswordReset;
using Obdero.ErpShared.Enums;

namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses;

public class DTForcePasswordResetRequest : IForcePasswordResetRequest
{
    public LegacyUserType LegacyUserType { get; set; }
}
