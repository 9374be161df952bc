using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Inventory.Stocktake
{

    /// <summary>
    /// Stocktake states. Only New has a Display attribute, and Cancelled sits apart at 999.
    /// </summary>
    public enum StocktakeStatus
    {
        [Display(Name = "New", ShortName = "New")]
        New = 0,
        Active = 1,
        Complete = 2,
        Cancelled = 999
    }
}
