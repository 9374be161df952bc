/*
 * Storage type kinds, numbered 1 to 6, each with a Display name that swaps underscores for spaces.
 * Because 0 names no member, an unset value matches none of them.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Inventory.Storage
{
    public enum StorageType
    {

        [Display(Name = "System Storage Type")]
        System_Storage_Type = 1,
        [Display(Name = "High Rack")]
        High_Rack = 2,
        [Display(Name = "Pick Face")]
        Pick_Face = 3,
        [Display(Name = "Bulk Stack")]
        Bulk_Stack = 4,
        [Display(Name = "Staging Area")]
        Staging_Area = 5,
        [Display(Name = "Outwards")]
        Outwards = 6
    }
}
