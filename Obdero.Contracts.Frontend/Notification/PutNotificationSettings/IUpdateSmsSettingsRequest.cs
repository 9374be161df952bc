/*
 * Empty request contract for updating SMS settings; declares no members.
 */
namespace Obdero.Contracts.Frontend.Notification.PutNotificationSettings;

public interface IUpdateSmsSettingsRequest
{
}
