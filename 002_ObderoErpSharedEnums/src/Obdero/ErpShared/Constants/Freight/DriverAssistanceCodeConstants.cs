namespace Obdero.ErpShared.Constants.Freight
{
    /// <summary>
    /// Lengths used to limit driver assistance code input; keep in step with any storage column
    /// sizes.
    /// </summary>
    public static class DriverAssistanceCodeConstants
    {
        /// <summary>
        /// Maximum length of the code field.
        /// </summary>
        public const int CODE_MAX_LENGTH = 10;

        /// <summary>
        /// Maximum length of the desciption field.
        /// </summary>
        public const int DESCRIPTION_MAX_LENGTH = 100;
    }
}
