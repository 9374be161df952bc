/*
 * Wharf container movement statuses, numbered 10 to 99 with gaps, so 0 names no member.
 */
namespace Obdero.ErpShared.Enums.Freight.Wharf
{
    public enum ContainerMovementStatus
    {
        New = 10,
        Active = 15,
        DeliveryOrderReceived = 20,
        ReadyForPickup = 30,
        Completed = 90,
        Cancelled = 99,
    }
}
