/*
 * Single option, Used_Empty at 0, displayed as "Used / Empty".
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.PutawayRange
{
    public enum SpaceUtil
    {
        [Display(Name = "Used / Empty")]
        Used_Empty = 0
    }
}
