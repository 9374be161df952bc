/*
 * Direction of a wharf pre-advice, numbered 1 to 3, with Display names matching the member names.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Freight.Wharf
{
    public enum PreAdviceType
    {
        [Display(Name = "Import")]
        Import = 1,
        [Display(Name = "Export")]
        Export = 2,
        [Display(Name = "Relocation")]
        Relocation = 3
    }
}
