/*
 * Allocation rule for minimum leave quantity, with Standard as the default 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Inventory.Allocation
{
    public enum MinimumLeaveType
    {
        Standard = 0,
        AllocateAllAvailable = 1,
        AllocateExact = 2,
    }
}
