/*
 * Binds detailed stock-on-hand records to licence plate rows and looks up the record matching a
 * scanned barcode. It uses the same row layout and AdapterViewHolder as the job detail adapter,
 * caching the text views in the row's Tag on first inflation and reusing them afterwards. The
 * quantity text comes from HelperFunctions.GetQuantitySummary, and the GTIN fields are left to the
 * holder's DisplayGtin. Dispose clears the caller's list and drops the adapter's reference to it.
 */
using System.Collections.Generic;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

using Android.Widget;
using Android.Views;
using Android.App;
using System.Linq;

namespace SmartSCAN
{
    public class StockSelectLicencePlateAdapter : BaseAdapter<DTDetailedStockOnHand>
    {

        List<DTDetailedStockOnHand> _list;
        Activity _context;

        public StockSelectLicencePlateAdapter(Activity context, List<DTDetailedStockOnHand> list)
        {
            _list = list;
            _context = context;
        }

        /// <summary>
        /// Empties the shared list in place and then nulls the field, so the adapter holds no items
        /// afterwards.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _context = null;
            if (_list != null)
            {
                _list.Clear();
                _list = null;
            }
        }

        /// <summary>
        /// Returns the first record whose licence plate number or SSCC equals the barcode exactly,
        /// or null when none does. Each record checked must have a LicensePlate set.
        /// </summary>
        public DTDetailedStockOnHand ItemByLicensePlate(string barcode)
        {
            return _list.Where(f => (f.LicensePlate.Number == barcode || f.Sscc == barcode)).FirstOrDefault();
        }

        /// <summary>
        /// The row ID is the product ID, so several licence plates of the same product share one
        /// ID.
        /// </summary>
        public override long GetItemId(int position)
        {
            return _list[position].Product.Id;
        }

        public override DTDetailedStockOnHand this[int position] => _list[position];
        public override int Count => _list.Count();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            AdapterViewHolder holder = null;
            DTDetailedStockOnHand item = _list[position];
            if (v != null)
                holder = v.Tag as AdapterViewHolder;
            if (holder == null)
            {
                holder = new AdapterViewHolder();
                v = _context.LayoutInflater.Inflate(Resource.Layout.Select_StockAdjustment_LicensePlate, null);
                holder.LicensePlate = v.FindViewById<TextView>(Resource.Id.licenseValue);
                holder.Quantity = v.FindViewById<TextView>(Resource.Id.txtQuantity);
                holder.BatchLabel = v.FindViewById<TextView>(Resource.Id.batchLabel);
                holder.BatchValue = v.FindViewById<TextView>(Resource.Id.batchValue);
                holder.SerialLabel = v.FindViewById<TextView>(Resource.Id.serialLabel);
                holder.SerialValue = v.FindViewById<TextView>(Resource.Id.serialValue);
                holder.SSCCLabel = v.FindViewById<TextView>(Resource.Id.ssccLabel);
                holder.SSCCValue = v.FindViewById<TextView>(Resource.Id.ssccValue);
                holder.GTINLabel = v.FindViewById<TextView>(Resource.Id.gtinLabel);
                holder.GTINValue = v.FindViewById<TextView>(Resource.Id.gtinValue);
                v.Tag = holder;
            }
            holder.LicensePlate.Text = item.LicensePlate.Number;
            holder.Quantity.Text = HelperFunctions.GetQuantitySummary(item);

            // Batch, serial and SSCC are written as stored, without trimming or null replacement.
            holder.BatchValue.Text = item.Batch;
            holder.SerialValue.Text = item.Serial;
            holder.SSCCValue.Text = item.Sscc;

            holder.DisplayGtin(item);
            return v;
        }
    }
}
