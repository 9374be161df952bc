/*
 * Defines manifest status codes stored as short values, each carrying a readable name through the
 * data annotations Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    /// <summary>
    /// Codes rise in uneven steps; Cancelled, at 99, is the highest number, so numeric range checks
    /// place it after Complete.
    /// </summary>
    public enum ManifestStatusCodes : short
    {
        [Display(Name = "Pre-Assigned")]
        PreAssigned = 5,
        [Display(Name = "Created")]
        Created = 10,
        [Display(Name = "Confirmed")]
        Confirmed = 30,
        [Display(Name = "Departed")]
        Departed = 50,
        [Display(Name = "Arrived")]
        Arrived = 70,
        [Display(Name = "Payment Requested")]
        PaymentRequested = 80,
        [Display(Name = "Complete")]
        Complete = 90,
        [Display(Name = "Cancelled")]
        Cancelled = 99
    }
}
