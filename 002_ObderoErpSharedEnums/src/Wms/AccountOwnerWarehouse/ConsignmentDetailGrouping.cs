/*
 * Ways to group consignment detail lines. Each member is a distinct power of two, so several can
 * be combined with bitwise OR; for example, Product | Serial gives 10. None (0) means no grouping.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Wms.AccountOwnerWarehouse
{
    /// <summary>
    /// Flags makes ToString list combined names, so 10 prints as "Product, Serial".
    /// </summary>
    [System.Flags]
    public enum ConsignmentDetailGrouping
    {
        None = 0,
        [Display(Name = "By Freight Unit")]
        Unit = 1,
        [Display(Name = "By Product")]
        Product = 2,
        [Display(Name = "By Product Group")]
        ProductGroup = 4,
        [Display(Name = "By Serial")]
        Serial = 8,
        [Display(Name = "By Container Number")]
        ContainerNumber = 16,
        [Display(Name = "By Docket Detail Line")]
        DocketDetailLine = 32,
    }


}
