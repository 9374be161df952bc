/*
 * Notification channel: Sms is the default 0, and Email is 1.
 */
namespace Obdero.ErpShared.Enums.Notification
{
    public enum NotificationType
    {
        Sms = 0,
        Email = 1
    }
}
