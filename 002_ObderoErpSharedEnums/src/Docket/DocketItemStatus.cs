/*
 * Lists docket item states in ascending numeric order from New (0) to Completed (1000), so numeric
 * comparisons follow that sequence.
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum DocketItemStatus : int
    {
        New = 0,
        AwaitingAllocation = 50,
        Allocated = 75,
        Completed = 1000,
    }
}
