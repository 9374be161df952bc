/*
 * Empty request contract for enqueueing an SMS notification; no members.
 */
namespace Obdero.Contracts.Frontend.Notification.EnqueueSmsNotification;

public interface IEnqueueSmsNotificationRequest
{
}
