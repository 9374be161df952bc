/*
 * Which value is set as a consignment detail reference (none, serial or container number),
 * numbered 0 to 2 with Display names.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.AccountOwnerWarehouse
{
    public enum SetConsignmentDetailReferenceType
    {
        [Display(Name = "None")]
        None = 0,
        [Display(Name = "Serial")]
        Serial = 1,
        [Display(Name = "Container Number")]
        ContainerNumber = 2
    }
}
