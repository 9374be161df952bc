/*
 * License plate audit job kinds, numbered 0 to 4, starting at Putaway.
 */
namespace Obdero.ErpShared.Enums.Inventory.LicensePlate
{
    public enum AuditJobType
    {
        Putaway = 0,
        Pick = 1,
        Relocation = 2,
        Adjustment = 3,
        Split = 4,
    }
}
