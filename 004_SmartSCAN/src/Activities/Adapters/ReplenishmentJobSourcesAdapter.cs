/*
 * Feeds a list of replenishment source rows to an Android list view, showing each source's license
 * plate number and selected quantity summary. The adapter starts with an empty list. SwapList
 * replaces that list wholesale and tells the view to redraw. GetView reuses recycled row views by
 * caching their text views in a holder stored on the view's Tag, so inflating the layout and
 * finding its text views happen only for new rows.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SmartSCAN.UIClasses;
using System.Collections.Generic;

namespace SmartSCAN.Activities.Adapters
{
    public class ReplenishmentJobSourcesAdapter : BaseAdapter<UIReplenishmentJobSource>
    {
        private Activity _context;
        private List<UIReplenishmentJobSource> _sources;

        public ReplenishmentJobSourcesAdapter(Activity context)
        {
            _context = context;

            _sources = new List<UIReplenishmentJobSource>();
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base Dispose and runs only when
        /// called through this adapter type.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _context = null;

            _sources?.Clear();
            _sources = null;
        }

        public void SwapList(List<UIReplenishmentJobSource> newSources)
        {
            // Empties the previous list object before dropping it, so any caller still holding
            // that list sees it empty.
            _sources.Clear();
            _sources = newSources;

            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return _sources[position].LicensePlateId;
        }

        public override UIReplenishmentJobSource this[int position]
        {
            get { return _sources[position]; }
        }

        public override int Count
        {
            get { return _sources.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var holder = convertView?.Tag as ViewHolder;
            if (holder == null)
            {
                holder = new ViewHolder();

                convertView = _context.LayoutInflater.Inflate(Resource.Layout.ReplenishmentJobSourceRow, null);
                holder.LicenseValue = convertView.FindViewById<TextView>(Resource.Id.licenseValue);
                holder.QuantityValue = convertView.FindViewById<TextView>(Resource.Id.quantityValue);

                convertView.Tag = holder;
            }

            var sourceStock = _sources[position];

            holder.LicenseValue.Text = sourceStock.LicensePlateNumber;
            holder.QuantityValue.Text = sourceStock.SelectedQuantitySummary;

            return convertView;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView LicenseValue { get; set; }
            public TextView QuantityValue { get; set; }
        }
    }
}
