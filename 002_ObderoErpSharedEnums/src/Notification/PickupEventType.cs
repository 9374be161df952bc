/*
 * Pickup notification events, numbered the same as DeliveryEventType.
 */
namespace Obdero.ErpShared.Enums.Notification
{
    public enum PickupEventType
    {
        Scheduled = 0,
        NextInLine = 1,
        Completed = 2
    }
}
