/*
 * Lists the admin states of a consignment, stored as short values from 0 to 99 with gaps between
 * them.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum ConsignmentAdminStatus : short
    {
        /// <summary>
        /// In numeric order the quick quote members (5 to 20) come first, followed by release,
        /// validation, pricing and invoicing members. As a result, a test like status &gt;=
        /// Invoiced (70) also matches Complete, Legacy and Cancelled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Incomplete")]
        Incomplete = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "New Quick Quote")]
        QuickQuoteNew = 5,

        [System.ComponentModel.DataAnnotations.Display(Name = "Quick Quote Approved")]
        QuickQuoteApproved = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Quick Quote Accepted")]
        QuickQuoteAccepted = 15,

        [System.ComponentModel.DataAnnotations.Display(Name = "Quick Quote Activated")]
        QuickQuoteActivated = 20,

        [System.ComponentModel.DataAnnotations.Display(Name = "Not Released")]
        NotReleased = 25,

        /// <summary>
        /// Locked, Validated, Processed, Invoiced, Complete, Legacy and Cancelled carry no Display
        /// attribute.
        /// </summary>
        Locked = 30,

        [System.ComponentModel.DataAnnotations.Display(Name = "Ready For Validation")]
        ReadyForValidation = 40,


        [System.ComponentModel.DataAnnotations.Display(Name = "Pricing Required")]
        PricingRequired = 50,

        Validated = 60,

        [System.ComponentModel.DataAnnotations.Display(Name = "Released For Invoicing")]
        ReleasedForInvoicing = 62,

        Processed = 65,

        Invoiced = 70,


        Complete = 90,
        Legacy = 91, // final state

        Cancelled = 99, // final state
    }
}
