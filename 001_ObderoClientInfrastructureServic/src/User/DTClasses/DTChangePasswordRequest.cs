/*
 * Request body for a password change: the previous password may be null, the new one is required.
 */
using Obdero.Contracts.Frontend.Users.ChangePassword;

namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses;

public class DTChangePasswordRequest : IChangePasswordRequest
{
    public string? PreviousPassword { get; set; }
    public string NewPassword { get; set; }
}
