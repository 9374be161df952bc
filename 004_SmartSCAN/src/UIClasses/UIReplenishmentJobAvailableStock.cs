/*
 * Describes one license plate available to fill a replenishment job: its quantity in base units
 * and as summary text, its bin, and unit names with their base conversions.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SmartSCAN.UIClasses
{
    public class UIReplenishmentJobAvailableStock
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }

        public int BaseQuantity { get; set; }
        public string QuantitySummary { get; set; }

        public string StorageBinFullName { get; set; }

        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public string MeasureUomName { get; set; }
        /// <summary>
        /// Nullable, unlike the pick/put conversion, so a stock line may have no measure unit
        /// conversion.
        /// </summary>
        public int? MeasureUomBaseConversion { get; set; }
    }
}
