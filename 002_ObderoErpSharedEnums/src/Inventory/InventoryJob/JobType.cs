/*
 * Kind of inventory job, with Relocation as the default 0.
 */
namespace Obdero.ErpShared.Enums.Inventory.InventoryJob
{
    public enum JobType
    {
        Relocation = 0,
        Adjustment = 1,
        Docket = 2
    }
}
