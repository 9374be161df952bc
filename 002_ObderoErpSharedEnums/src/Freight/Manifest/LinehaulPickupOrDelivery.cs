/*
 * Marks a linehaul leg as pickup (1) or delivery (2); no member is 0.
 */
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum LinehaulPickupOrDelivery : int
    {
        Pickup = 1,
        Delivery = 2,
    }
}
