/*
 * Lists product readings as temperature ranges, one row per DTOProductReading, filling only the
 * first line of Android's built-in two-line list item. Rows are reused whenever convertView is not
 * null, with no holder, and the TextView is looked up again each time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics;
using VELVATRO.DTO.SmartSCAN.Freight;
using Java.Lang;

namespace SmartSCAN
{
    public class TemperatureListAdapter : BaseAdapter<DTOProductReading>
    {
        Activity _context;
        List<DTOProductReading> _list;

        public TemperatureListAdapter(Activity context, List<DTOProductReading> itemList)
        {
            _context = context;
            _list = itemList;
        }


        public override long GetItemId(int position)
        {
            return position;
        }

        public override DTOProductReading this[int position]
        {
            get { return _list[position]; }
        }

        public override int Count
        {
            get { return _list.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;

            // Recycled rows come from this same adapter, so they already use the built-in two-line
            // layout and are reused as they are.
            if (row == null)
            {
                row = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
            }

            TextView textView = row.FindViewById<TextView>(Android.Resource.Id.Text1);
            // The leading newline puts a blank line before the text. For example, readings 2 and 8
            // show as "From: 2°C         To: 8°C". The second line (Text2) is left untouched.
            textView.Text = $"\nFrom: {_list[position].FromTempValue}{"°C"}         To: {_list[position].ToTempValue}{"°C"}";

            return row;
        }
    }
}
