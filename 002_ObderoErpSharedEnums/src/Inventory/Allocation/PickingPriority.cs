/*
 * Order in which allocation picks stock, numbered 0 to 4, with Fifo as the default 0. Display
 * names expand the member names; for example, DateRequirementOldest shows as Date Requirement
 * Oldest First.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Inventory.Allocation
{
    public enum PickingPriority
    {
        [Display(Name = "FIFO")]
        Fifo = 0,
        [Display(Name = "Part Handling Quantity")]
        PartHandlingQuantity = 1,
        [Display(Name = "Date Requirement Oldest First")]
        DateRequirementOldest = 2,
        [Display(Name = "Least Remaining Qty First")]
        LeastRemainingQtyFirst = 3,
        [Display(Name = "Reserve & Pick Face")]
        ReserveAndPickFace = 4
    }
}
