/*
 * Kinds of WMS rate charge, coded in steps of 100 from Storage at 100 to MinLeaveQty at 800, each
 * with a Display name. Because 0 names no member, an unset value matches none, and MinLeaveQty
 * shows as Minimum Leave Quantity.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.Rates
{
    public enum ChargeType
    {
        [Display(Name = "Storage")]
        Storage = 100,
        [Display(Name = "Inwards Movements")]
        InwardsMovements = 200,
        [Display(Name = "Outwards Movements")]
        OutwardsMovements = 300,
        [Display(Name = "Relocation")]
        Relocation = 400,
        [Display(Name = "Part Pick")]
        PartPick = 500,
        [Display(Name = "Service")]
        Service = 600,
        [Display(Name = "Handling Type")]
        HandlingType = 700,
        [Display(Name = "Minimum Leave Quantity")]
        MinLeaveQty = 800
    }
}
