/*
 * Lists quick quote states 10, 30 and 40. These differ from the quick quote numbers in
 * ConsignmentAdminStatus, where QuickQuoteAccepted is 15, so the two enums do not convert by cast.
 */
namespace Obdero.ErpShared.Enums.Freight.ConsignmentQuote
{
    public enum QuickQuoteStatus : int
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "New")]
        New = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Accepted")]
        Accepted = 30,

        [System.ComponentModel.DataAnnotations.Display(Name = "Activated")]
        Activated = 40,
    }
}
