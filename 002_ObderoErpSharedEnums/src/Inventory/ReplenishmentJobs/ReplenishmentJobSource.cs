/*
 * Whether a replenishment job was made manually (0) or automatically (1).
 */
namespace Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs
{
    public enum ReplenishmentJobSource
    {
        Manual = 0,
        Automatic = 1
    }
}
