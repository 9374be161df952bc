/*
 * Lists manifest states in ascending steps from PreAssigned (5) to Cancelled (99), each with a
 * Display label.
 */
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum ManifestStatusCode : int
    {
        /// <summary>
        /// No member is 0. A test such as status &gt;= Departed (50) also matches Arrived,
        /// PaymentRequested, Complete and Cancelled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Pre-Assigned")]
        PreAssigned = 5,

        [System.ComponentModel.DataAnnotations.Display(Name = "Created")]
        Created = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Confirmed")]
        Confirmed = 30,

        [System.ComponentModel.DataAnnotations.Display(Name = "Departed")]
        Departed = 50,

        [System.ComponentModel.DataAnnotations.Display(Name = "Arrived")]
        Arrived = 70,

        [System.ComponentModel.DataAnnotations.Display(Name = "Payment Requested")]
        PaymentRequested = 80,

        [System.ComponentModel.DataAnnotations.Display(Name = "Complete")]
        Complete = 90,

        [System.ComponentModel.DataAnnotations.Display(Name = "Cancelled")]
        Cancelled = 99,
    }
}
