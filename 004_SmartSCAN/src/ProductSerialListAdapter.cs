/*
 * Shows a pick allocation's serial captures as rows of license plate and serial, and fills those
 * serials in as they are scanned. The adapter keeps the caller's ObservableCollection by
 * reference. AddSerialToProduct writes each new serial into the first capture that has no serial
 * yet, stamps it with the database entity id and the docket id, and then calls
 * NotifyDataSetChanged so GetView redraws. GetView reuses the ViewHolder cached in a recycled
 * view's Tag, or inflates row_pickproductserial.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.ObjectModel;
using System.Linq;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    public class ProductSerialListAdapter : BaseAdapter<UIPickAllocationOutwardsSerialCapture>
    {
        private class ViewHolder : Java.Lang.Object
        {
            public TextView ProductLicensePlate { get; set; }
            public TextView ProductCodeLabel { get; set; }
            public TextView ProductSerial { get; set; }
        }
        Activity _context;
        ObservableCollection<UIPickAllocationOutwardsSerialCapture> _serialCaptures;

        public ProductSerialListAdapter(Activity context, ObservableCollection<UIPickAllocationOutwardsSerialCapture> itemList)
        {
            _context = context;
            _serialCaptures = itemList;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override UIPickAllocationOutwardsSerialCapture this[int position]
        {
            get { return _serialCaptures[position]; }
        }

        public override int Count
        {
            get { return _serialCaptures.Count; }
        }

        public void AddSerialToProduct(string serial, int docketID)
        {
            // With a null collection the method does nothing at all, not even a refresh.
            if (_serialCaptures != null)
            {
                // Picks the first capture in collection order whose Serial is null or only
                // whitespace. For example, with serials "A", "  " and null, the second entry
                // receives the new serial.
                var product = _serialCaptures.Where(serialCapture => serialCapture.Serial == null || serialCapture.Serial.Trim() == string.Empty).FirstOrDefault();
                // When every capture already has a serial, nothing is written, but the list is
                // still told to refresh.
                if (product != null)
                {
                    product.EntityId = Database.Instance.EntityId;
                    product.DocketId = docketID;
                    product.Serial = serial;
                }
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Public wrapper so outside code can force a redraw after changing the shared collection
        /// or its items directly.
        /// </summary>
        public void NotifyDataSetChange()
        {
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder = null;
            View view = convertView;
            if (view != null)
                holder = view.Tag as ViewHolder;
            if (holder == null)
            {
                holder = new ViewHolder();
                view = _context.LayoutInflater.Inflate(Resource.Layout.row_pickproductserial, null);
                holder.ProductCodeLabel = view.FindViewById<TextView>(Resource.Id.packintobox_productcodesTextLabel);
                holder.ProductLicensePlate = view.FindViewById<TextView>(Resource.Id.packintobox_productscannedLicenseplate);
                holder.ProductSerial = view.FindViewById<TextView>(Resource.Id.packintobox_productscannedserial);
                view.Tag = holder;
            }
            // Values are read by position straight from the shared collection, so edits made by
            // AddSerialToProduct appear on the next redraw.
            holder.ProductLicensePlate.Text = _serialCaptures[position].LicensePlateNumber;
            holder.ProductSerial.Text = _serialCaptures[position].Serial;

            return view;
        }
    }
}
