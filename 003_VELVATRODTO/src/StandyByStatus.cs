namespace VELVATRO.DTO
{
    /// <summary>
    /// This enum provides the status for standby.
    /// </summary>
    public enum StandyByStatus
    {
        /// <summary>
        /// Approved.
        /// </summary>
        Approved = 21,

        /// <summary>
        /// Unallocated.
        /// </summary>
        RemovedThroughAllocations = 22
    }
}
