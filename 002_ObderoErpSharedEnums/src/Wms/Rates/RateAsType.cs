using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.Rates
{
    /// <summary>
    /// Units a WMS rate is expressed in, numbered 0 to 4, with Display names such as Cents/KG and
    /// "$ per M3/Tonne"; PerUOM is the default 0.
    /// </summary>
    public enum RateAsType
    {
        [Display(Name = "Per UOM")]
        PerUOM = 0,
        [Display(Name = "Cents/KG")]
        CentsPerKG = 1,
        [Display(Name = "$ Per M3")]
        DollarPerM3 = 2,
        [Display(Name = "Location")]
        Location = 3,
        [Display(Name = "$ per M3/Tonne")]
        DollarPerM3orTonne = 4
    }
}
