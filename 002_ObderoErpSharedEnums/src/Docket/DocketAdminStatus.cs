/*
 * Lists the admin states of a docket, spaced so that numeric order runs Incomplete (0), Invoiced
 * (200), Cancelled (999).
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum DocketAdminStatus : int
    {
        Incomplete = 0,
        Invoiced = 200,
        Cancelled = 999, // final state
    }
}
