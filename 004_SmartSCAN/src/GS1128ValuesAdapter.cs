/*
 * Feeds an Android list with one row per AI entry of a GS1-128 code, showing a bracketed code, a
 * description and a value. AIValueRow holds the three strings, and the adapter reads them by
 * position from the list it was given. GetView reuses a recycled row when its Tag holds a
 * ViewHolder. Otherwise it inflates row_gs1128value and caches the row's three TextViews in a new
 * holder, so later reuse skips the FindViewById lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SmartSCAN
{
    public class AIValueRow
    {
        public AIValueRow(string code, string desc, string value)
        {
            AICode = code;
            Description = desc;
            Value = value;
        }
       
        public string AICode { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }
    public class GS1128ValuesAdapater : BaseAdapter<AIValueRow>
    {
        private class ViewHolder : Java.Lang.Object
        {
            public TextView AICodeLabel { get; set; }
            public TextView DescriptionLabel { get; set; }
            public TextView ValueLabel { get; set; }
        }

        /// <summary>
        /// Kept by reference rather than copied, so Count, the indexer and GetView always read the
        /// caller's current list contents.
        /// </summary>
        private List<AIValueRow> _list;
        private Activity _context;

        public GS1128ValuesAdapater(Activity context, List<AIValueRow> list) : base()
        {
            _list = list;
            _context = context;
        }

        public override long GetItemId(int position)
        {
            // The id is just the position, so a row's id changes when items are inserted or
            // removed before it.
            return position;
        }

        public override AIValueRow this[int position]
        {
            get { return _list[position]; }
        }

        public override int Count
        {
            get { return _list.Count(); }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolder holder = null;
            var row = _list[position];

            if (view != null)
                holder = view.Tag as ViewHolder;

            // The holder is null both for a brand-new row (convertView null) and for a recycled
            // view whose Tag is not a ViewHolder; either case builds a fresh row.
            if(holder == null)
            {
                holder = new ViewHolder();
                view = _context.LayoutInflater.Inflate(Resource.Layout.row_gs1128value, null);
                holder.AICodeLabel = view.FindViewById<TextView>(Resource.Id.gs1128value_aicodeLabel);
                holder.DescriptionLabel = view.FindViewById<TextView>(Resource.Id.gs1128value_descLabel);
                holder.ValueLabel = view.FindViewById<TextView>(Resource.Id.gs1128value_valueLabel);
                view.Tag = holder;
            }

            // Wraps the code in square brackets, e.g. AICode "01" is shown as "[01]".
            holder.AICodeLabel.Text = $"[{row.AICode}]";
            holder.DescriptionLabel.Text = row.Description;
            holder.ValueLabel.Text = row.Value;

            return view;
        }
    }
}
