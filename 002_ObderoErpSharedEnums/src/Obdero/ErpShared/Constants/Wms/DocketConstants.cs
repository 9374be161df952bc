namespace Obdero.ErpShared.Constants.Wms
{
    /// <summary>
    /// Upper bound on handling units for one docket.
    /// </summary>
    public static class DocketConstants
    {
        /// <summary>
        /// Maximum handling units a docket can have.
        /// </summary>
        public const int MAX_HANDLING_UNITS = 1000;
    }
}
