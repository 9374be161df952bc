namespace VELVATRO.DTO
{
    /// <summary>
    /// This enum provides the type for Job allocation.
    /// </summary>
    public enum JobAllocationType
    {
        /// <summary>
        /// None.
        /// </summary>
        None=0,

        /// <summary>
        /// Local Only.
        /// </summary>
        Local_Only=1,

        /// <summary>
        /// Linehaul Only.
        /// </summary>
        Linehaul_Only=2,

        /// <summary>
        /// Local&Linehaul .
        /// </summary>
        Both=Local_Only|Linehaul_Only
    }
}
