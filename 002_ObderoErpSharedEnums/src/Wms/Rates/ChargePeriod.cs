/*
 * WMS charge periods coded 100, 200 and 300, each with a Display name, so 0 names no member.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.Rates
{
    [System.Flags]
    public enum ChargePeriod
    {
        [Display(Name = "Daily")]
        Daily = 100,
        [Display(Name = "Weekly")]
        Weekly = 200,
        [Display(Name = "Fortnightly")]
        Fortnightly = 300
    }
}
