/*
 * Declares an interface with no members, so implementing it adds only the type.
 */
namespace Obdero.Contracts.Frontend.Users.ResetAUsersPassword;

public interface IResetPasswordRequest
{
}
