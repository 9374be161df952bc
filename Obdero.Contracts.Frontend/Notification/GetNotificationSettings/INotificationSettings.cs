/*
 * Empty contract for notification settings; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.Notification.GetNotificationSettings;

public interface INotificationSettings
{
}
