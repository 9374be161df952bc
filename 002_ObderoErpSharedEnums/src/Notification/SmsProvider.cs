/*
 * SMS provider choice: None is 0 and Twilio is 1.
 */
namespace Obdero.ErpShared.Enums.Notification
{
    public enum SmsProvider
    {
        None = 0,
        Twilio = 1
    }
}
