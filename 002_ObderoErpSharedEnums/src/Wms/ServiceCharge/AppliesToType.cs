/*
 * What a service charge applies to, numbered 1 to 4, with Display names that swap underscores for
 * spaces; 0 matches none of them.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.ServiceCharge
{
    public enum AppliesToType
    {
        [Display(Name = "Charge Period")]
        Charge_Period = 1,
        [Display(Name = "Inwards Movements")]
        Inwards_Movements = 2,
        [Display(Name = "Outwards Movements")]
        Outwards_Movements = 3,
        [Display(Name = "Storage Period")]
        Storage_Period = 4,
    }
}
