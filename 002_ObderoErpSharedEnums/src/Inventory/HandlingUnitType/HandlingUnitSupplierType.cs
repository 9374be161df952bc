/*
 * Handling unit suppliers coded in hundreds, so 0 names no member.
 */
namespace Obdero.ErpShared.Enums.Inventory.HandlingUnitType
{
    public enum HandlingUnitSupplierType
    {
        Chep = 100,
        Loscam = 200,
        CustomerOwn = 300
    }
}
