namespace VELVATRO.DTO
{
    /// <summary>
    /// This enum provides the behaviours when Barcode fail
    /// parsing.
    /// </summary>
    public enum ParseBarcodeFailBehaviour
    {
        /// <summary>
        /// Consignment Number.
        /// </summary>
        ConsignmentNumber,

        /// <summary>
        ///  Generic Label.
        /// </summary>
        GenericLabel,

        /// <summary>
        ///  Fail.
        /// </summary>
        Fail
    }
}
