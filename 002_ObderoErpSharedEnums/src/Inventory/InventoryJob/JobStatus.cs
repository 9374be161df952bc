/*
 * Inventory job states: New is 0, Completed is 100 and Cancelled is 999, leaving room between
 * them.
 */
namespace Obdero.ErpShared.Enums.Inventory.InventoryJob
{
    public enum JobStatus
    {
        New = 0,
        Completed = 100,
        Cancelled = 999
    }
}
