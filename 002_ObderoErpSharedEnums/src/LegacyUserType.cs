namespace Obdero.ErpShared.Enums;

/// <summary>
/// Values in ERP corresponding with security.
/// </summary>
public enum LegacyUserType
{
    /// <summary>
    /// Default value
    /// </summary>
    Regular = 0,

    /// <summary>
    /// The difference between Regular and Online is 
    /// *for now* the website menu behaviour.
    /// It *might* have more of an impact further down the track.
    /// </summary>
    Online = 1,

    /// <summary>
    /// Increases the menus available.
    /// </summary>
    Mobility = 2,

    /// <summary>
    /// Has more access to business functions relating to customer/debtor account information. E.g. "Credit Check".
    /// Whereas the above types are for managing orders and deliveries.
    /// Although I would hope if needed Online and Mobility would also have access to this functionality.
    /// Ultimately, I think the best "fix" for this would be to let people use their own account's AccountCode if possible.
    /// </summary>
    Service = 3,
}
