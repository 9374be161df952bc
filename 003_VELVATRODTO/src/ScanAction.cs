namespace VELVATRO.DTO
{
    /// <summary>
    /// This enum provides the type of Scan action.
    /// </summary>
    public enum ScanAction
    {
        /// <summary>
        /// Load = 0.
        /// </summary>
        Load = 0,

        /// <summary>
        /// Remove=1.
        /// </summary>
        Remove = 1,

        LoadIn = Load,
        LoadOff = Remove
    }
}
