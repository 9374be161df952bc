namespace VELVATRO.DTO
{
    /// <summary>
    /// This enum provide the status type.
    /// </summary>
    public enum UpdateStatusType
    {
        /// <summary>
        /// Arrived at sender.
        /// </summary>
        Arrived_at_Sender = 15,

        /// <summary>
        /// Departed sender.
        /// </summary>
        Departed_Sender = 21,

        /// <summary>
        /// Arrived at receiver.
        /// </summary>
        Arrived_at_Receiver = 52,

        /// <summary>
        /// Departed receiver.
        /// </summary>
        Departed_Receiver = 56
    }
}
