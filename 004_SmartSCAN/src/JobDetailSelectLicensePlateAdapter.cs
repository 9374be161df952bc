/*
 * Binds a list of job detail records to rows that show a licence plate, quantity, batch, serial,
 * SSCC and GTIN, and finds the record matching a scanned barcode. The list passed to the
 * constructor is kept by reference, so the adapter and its caller share one list. GetView reuses a
 * recycled row when its Tag holds an AdapterViewHolder, and otherwise inflates a new row and
 * caches its text views. Dispose empties that shared list as well as releasing the activity.
 */
using System.Collections.Generic;
using VELVATRO.DTO.SmartSCAN.WMS;

using Android.Widget;
using Android.Views;
using Android.App;
using System.Linq;

namespace SmartSCAN
{
    /// <summary>
    /// Items are read by position straight from the caller's list, so positions match that list's
    /// order.
    /// </summary>
    public class JobDetailSelectLicensePlateAdapter : BaseAdapter<DTOJobDetail>
    {

        List<DTOJobDetail> _list;
        Activity _context;

        public JobDetailSelectLicensePlateAdapter(Activity context, List<DTOJobDetail> list)
        {
            _list = list;
            _context = context;
        }

        /// <summary>
        /// Clears the caller's list in place, since the adapter holds the same instance, and drops
        /// the activity reference.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _context = null;
            if (_list != null)
                _list.Clear();
        }
        /// <summary>
        /// Returns the first record whose licence plate equals the barcode, whose SSCC equals it,
        /// or whose non-empty SSCC with "00" in front equals it; for example SSCC "123" matches
        /// barcode "00123". Returns null when nothing matches.
        /// </summary>
        public DTOJobDetail ItemByLicensePlate(string barcode)
        {
            return _list.Where(f => (f.licensePlate == barcode
                                    || (!string.IsNullOrEmpty(f.sscc) && "00" + f.sscc == barcode)
                                    || f.sscc == barcode)).FirstOrDefault();
        }

        public override long GetItemId(int position)
        {
            return _list[position].id;
        }

        public override DTOJobDetail this[int position] => _list[position];
        public override int Count => _list.Count();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            AdapterViewHolder holder = null;
            DTOJobDetail item = _list[position];
            // A recycled row is reused only when its Tag is an AdapterViewHolder; anything else
            // falls through to inflation.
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
            holder.LicensePlate.Text = item.licensePlate; 
            holder.Quantity.Text = item.qtySummary;

            // Null batch or serial becomes an empty string, and other values are trimmed before
            // display.
            holder.BatchValue.Text = item.batch == null ? "" : item.batch.Trim();
            holder.SerialValue.Text = item.serial == null ? "" : item.serial.Trim();
            holder.SSCCValue.Text = item.sscc;

            holder.DisplayGtin(item);
            return v;
        }
    }
}
