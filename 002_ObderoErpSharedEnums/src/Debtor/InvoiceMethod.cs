/*
 * Lists the ways a debtor can be invoiced, and gives each member a readable Display label.
 */
namespace Obdero.ErpShared.Enums.Debtor
{
    public enum InvoiceMethod : short // not using RecordInvoiceMethod helpers because it's data on the debtor
    {
        /// <summary>
        /// Numbering starts at 1, so default(InvoiceMethod), which is the 0 of an uninitialised
        /// short, matches no member and has no label.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice per Period")]
        InvoicePerPeriod = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice per Consignment")]
        InvoicePerConsignment = 2,

        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice per Consignment Senders Reference")]
        InvoicePerConsignmentSendersReference = 3,

        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice per Consignment Project Reference")]
        InvoicePerConsignmentProjectReference = 4,

        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice per Consignment Charge Reference")]
        InvoicePerConsignmentChargeReference = 5,
    }
}
