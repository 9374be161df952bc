/*
 * Location categories with upper-case member names, numbered 1 to 3, with Display names such as
 * Delivery Area.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Location
{
    public enum CategoryType
    {
        [Display(Name = "Delivery Area")]
        DELIVERY_AREA = 1,
        [Display(Name = "Post Office Boxes")]
        POST_OFFICE_BOX = 2,
        [Display(Name = "LVR")]
        LVR = 3
    }
}
