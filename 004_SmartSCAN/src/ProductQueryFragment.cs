/*
 * Builds a read-only stock summary view from values fixed when the fragment is constructed. The
 * constructor only stores the stock line, the consolidation and three totals, and OnCreateView
 * inflates ProductQueryLayout and writes them into its text views. Per-line fields are written
 * only when a stock line was given. The consolidation and totals fields are always written, so a
 * null stock still yields a totals-only view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Contracts.Frontend.Stock.SearchStock;
using SmartSCAN.Misc;

namespace SmartSCAN
{
    /// <summary>
    /// Shown in HomeFragment after a product or license plate scan: the first stock line, the
    /// matched consolidation and the totals over all the lines found. With no stock line only the
    /// totals are filled.
    /// </summary>
    public class ProductQueryFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Stock line to show; when null, none of the per-line fields are written.
        /// </summary>
        private readonly DTDetailedStockOnHand _stock;
        private readonly IConsolidation _consolidation;
        /// <summary>
        /// Number of license plates found, printed before "LP(s)" in the totals line.
        /// </summary>
        private readonly int _stockCount;
        private readonly int _totalQuantity;
        private readonly int _totalAllocatedQuantity;

        public ProductQueryFragment(DTDetailedStockOnHand stock, IConsolidation consolidation, int stockCount, int totalQuantity, int totalAllocatedQuantity)
        {
            _stock = stock;
            _consolidation = consolidation;
            _stockCount = stockCount;
            _totalQuantity = totalQuantity;
            _totalAllocatedQuantity = totalAllocatedQuantity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ProductQueryLayout, container, false);

            // A null stock skips every per-line field. Otherwise Product, LicensePlate and
            // StorageBin are dereferenced directly, so they must be non-null.
            if (_stock != null)
            {
                view.FindViewById<TextView>(Resource.Id.productValue).Text = $"({_stock.Product.Code}) {_stock.Product.Description}";
                view.FindViewById<TextView>(Resource.Id.licenseValue).Text = _stock.LicensePlate.Number;
                view.FindViewById<TextView>(Resource.Id.locationValue).Text = _stock.StorageBin.FullName;
                view.FindViewById<TextView>(Resource.Id.batchValue).Text = _stock.Batch;
                view.FindViewById<TextView>(Resource.Id.serialValue).Text = _stock.Serial;
                view.FindViewById<TextView>(Resource.Id.ssccValue).Text = _stock.Sscc;
                // The label comes from ShortName of the line's date requirement type plus a colon,
                // so the label changes with that type.
                view.FindViewById<TextView>(Resource.Id.expiryLabel).Text = _stock.DateRequirementType.ShortName() + ":";
                // A null DateRequirement passes null through instead of throwing.
                view.FindViewById<TextView>(Resource.Id.expiryValue).Text = _stock.DateRequirement?.ToShortDateString();
                view.FindViewById<TextView>(Resource.Id.quantityValue).Text = HelperFunctions.GetQuantitySummary(_stock);
                view.FindViewById<TextView>(Resource.Id.reservedValue).Text = HelperFunctions.GetAllocatedQuantitySummary(_stock);
            }

            // With no consolidation the field is given null rather than throwing.
            view.FindViewById<TextView>(Resource.Id.consolidationValue).Text = _consolidation?.Number;
            // Example: 3, 120 and 40 give "3 LP(s): 120 on hand, 40 allocated (base units)".
            view.FindViewById<TextView>(Resource.Id.stockCountValue).Text =
                $"{_stockCount} LP(s): {_totalQuantity} on hand, {_totalAllocatedQuantity} allocated (base units)";

            return view;
        }
    }
}
