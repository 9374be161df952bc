/*
 * Short-backed status of manifest optimisation, with a Display label per member; 0, the default
 * for an unset value, is NotOptimised.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Freight.Manifest
{
    public enum OptimisationStatusCode : short
    {
        [Display(Name = "Not Optimised")]
        NotOptimised = 0,
        [Display(Name = "Processing")]
        Processing = 1,
        [Display(Name = "Completed")]
        Completed = 2,
    }
}
