/*
 * Wharf pre-advice statuses from 10 to 99. Some names share nothing numerically with
 * ContainerMovementStatus; for example, Active is 40 here but 15 there.
 */
namespace Obdero.ErpShared.Enums.Freight.Wharf
{
    public enum PreAdviceStatus
    {
        New = 10,
        Active = 40,
        DeliveryOrderReceived = 50,
        ReadyForPickup = 60,
        Completed = 90,
        Cancelled = 99
    }
}
