/*
 * A plain data holder for one selectable stock entry: its license plate, its storage bin and a
 * preformatted quantity summary.
 */
namespace SmartSCAN.UIClasses
{
    public class UIStockToSelect
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public string QuantitySummary { get; set; }

        #region Constructors

        public UIStockToSelect()
            : base()
        {
        }
        #endregion
    }
}
