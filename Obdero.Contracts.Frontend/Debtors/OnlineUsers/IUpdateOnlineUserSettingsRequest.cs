/*
 * Request contract for updating online user settings; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Debtors.OnlineUsers;

public interface IUpdateOnlineUserSettingsRequest
{
}
