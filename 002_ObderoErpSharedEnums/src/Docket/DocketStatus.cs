/*
 * Lists docket states by number. Pending (400) ranks above Complete (300), so a test like status
 * >= Complete also matches Pending.
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum DocketStatus : int
    {
        New = 0,
        Picked = 50,
        Confirmed = 100,
        Dispatched = 200,
        Complete = 300,
        Pending = 400,
    }
}
