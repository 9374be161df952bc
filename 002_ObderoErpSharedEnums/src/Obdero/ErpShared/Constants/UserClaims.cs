namespace Obdero.ErpShared.Constants;

/// <summary>
/// ERP-specific user claims that help form the cookie of an authenticated user of the website.
/// </summary>
public static class UserClaims
{
    // Contained in the azure B2C user profile
    /// <remarks>Yes, this naming of the claim is non-standard, however we are keeping for backwards compatibility reasons.</remarks>
    public const string LEGACY_USER_TYPE = "legacyUserType";
    /// <summary>
    /// Claim names must match the names issued in the user's login, so renaming one stops the claim
    /// from being read.
    /// </summary>
    public const string AUTHORISED_BRANCHES = "authorisedBranches";
    public const string AUTHORISED_ENTITIES = "authorisedEntities";
    public const string AUTHORISED_WAREHOUSES = "authorisedWarehouses";
}
