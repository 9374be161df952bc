/*
 * Scheme codes: SHA1 is 0, IdentityV3 is 1 and DES is 2.
 */
namespace Obdero.ErpShared.Enums.User
{
    public enum Cypher
    {
        SHA1 = 0,
        IdentityV3 = 1,
        DES = 2
    }
}
