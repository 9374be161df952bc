/*
 * Replenishment job states, numbered 0 to 2.
 */
namespace Obdero.ErpShared.Enums.Inventory.ReplenishmentJobs
{
    public enum ReplenishmentJobStatus
    {
        New = 0,
        Confirmed = 1,
        Cancelled = 2,
        /// <summary>
        /// Alias of New; both names are 0.
        /// </summary>
        Pending = New
    }
}
