/*
 * Short-backed product substitution setting. A third state, DisallowedIfSpecified, sits beside
 * plain allow and disallow, and 0 is Disallowed.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Inventory.Allocation
{
    public enum SubstitutionPermissions : short
    {
        [Display(Name = "Disallowed")]
        Disallowed = 0,
        [Display(Name = "Allowed")]
        Allowed = 1,
        [Display(Name = "Disallowed if Specified")]
        DisallowedIfSpecified = 2
    }
}
