/*
 * Shows a flat list of stock-take location strings, each in the platform's single-line item
 * layout. The caller can check for a location or remove one by exact text, and a removal refreshes
 * the list.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    public class StockTakeLocationsAdapter : BaseAdapter<string>
    {
        private List<string> _array;
        private Activity _context;

        public StockTakeLocationsAdapter(Activity context, List<string> array)
        {
            // ToList copies the input, so removals here leave the caller's list unchanged.
            _array = array.ToList();
            _context = context;
        }

        public new void Dispose()
        {
            base.Dispose();

            _context = null;
            _array = null;
        }

        /// <summary>
        /// Removes only the first equal entry and notifies the view only when something matched.
        /// </summary>
        public void RemoveLocation(string desc)
        {
            if (_array.Contains(desc))
            {
                _array.Remove(desc);
                this.NotifyDataSetChanged();
            }
        }

        public bool LocationExists(string desc)
        {
            return _array.Contains(desc);
        }

        /// <summary>
        /// IDs are just positions, so they shift after a removal.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get
            {
                return _array[position];
            }
        }

        public override int Count
        {
            get
            {
                return _array.Count();
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            // Each call inflates a fresh simple_list_item_1 view and sets its text to the location
            // string.
            row = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);

            var item = this[position];
            row.FindViewById<TextView>(Android.Resource.Id.Text1).Text = item;

            return row;
        }

    }
}
