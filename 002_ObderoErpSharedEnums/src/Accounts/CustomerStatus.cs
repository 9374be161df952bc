/*
 * Customer account statuses with display names; Approved is explicitly 0, the enum's default.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Accounts;

public enum CustomerStatus
{
    [Display(Name = "Approved")]
    Approved = 0,

    [Display(Name = "New")]
    New,

    [Display(Name = "Other - Non Debtor")]
    OtherNonDebtor,
}
