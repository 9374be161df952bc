using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Accounts;

/// <summary>
/// Can have two meanings:
/// <para>In the ContactHistory - Sales Rep (or Credit) can select to send email for all or specify certain contacts. Create email based on type of contact (Primary only, All or flagged for Bulk)</para>
/// <para>In the Contact Management - Send email to contacts</para>
/// </summary>
/// <remarks>Has to stay as one Enum because it is used for debtor and supplier modules.</remarks>
public enum ContactType
{
    /// <summary>
    /// Display names are the labels shown and the text ParseEnumFromDisplayName matches, so
    /// changing one breaks parsing of stored labels.
    /// </summary>
    [Display(Name = "Flagged For Bulk Email")]
    BulKEmail,

    [Display(Name = "All Contacts")]
    All, 

    [Display(Name = "Primary Contact Only")]
    Primary
}
