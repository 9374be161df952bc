/*
 * Type of a license plate reference value: text (0) or date-time (1).
 */
namespace Obdero.ErpShared.Enums.Inventory.LicensePlate
{
    public enum LicensePlateReferenceValueType
    {
        String = 0,
        DateTime = 1
    }
}
