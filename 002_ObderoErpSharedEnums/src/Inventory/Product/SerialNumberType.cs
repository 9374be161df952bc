/*
 * Direction a serial number applies to: Inwards (0) or Outwards (1).
 */
namespace Obdero.ErpShared.Enums.Inventory.Product
{
    public enum SerialNumberType
    {
        Inwards = 0,
        Outwards = 1
    }
}
