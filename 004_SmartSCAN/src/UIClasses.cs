/*
 * Holds two list adapters for search screens. ConnoteSearchAdapter shows dock locations with their
 * items on the built-in two-line row and sizes each row from its text line heights.
 * DocketSearchAdapter shows docket numbers from a list that can be swapped or cleared while
 * running, and it reports zero rows until a list is supplied.
 */
using System;
using VELVATRO.DTO.SmartSCAN;
using Android.Widget;
using Android.Graphics;
using Android;
using Android.Runtime;
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using VELVATRO.DTO.SmartSCAN.Freight;
using Android.Util;
using Android.OS;
using Android.App;

namespace SmartSCAN
{
    public class ConnoteSearchAdapter : BaseAdapter<DTODockSearchDockLocation>
    {
        Activity _context;
        List<DTODockSearchDockLocation> _list;

        public ConnoteSearchAdapter(Activity context, List<DTODockSearchDockLocation> itemList)
        {
            _context = context;
            _list = itemList;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override DTODockSearchDockLocation this[int position]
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

            if (row == null)
                row = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);

            TextView textView1 = row.FindViewById<TextView>(Android.Resource.Id.Text1);
            textView1.Text = _list[position].locn;
            // Reapplies the view's current typeface in bold, so the location name stands out from
            // its item list.
            textView1.SetTypeface(textView1.Typeface, TypefaceStyle.Bold);

            TextView textView2 = row.FindViewById<TextView>(Android.Resource.Id.Text2);
            // Items are joined with commas, e.g. ["A", "B"] gives "Items: A, B".
            textView2.Text = $"Items: {string.Join(", ", _list[position].items)}";

            // The row height is one line of each TextView scaled by 1.65. For example, line
            // heights of 40 and 36 give 76 × 1.65 = 125.4, which truncates to 125 px. Text that
            // wraps onto extra lines is not allowed for.
            float totalHeight = textView1.LineHeight;
            totalHeight += textView2.LineHeight;

            ViewGroup.LayoutParams layoutParams = row.LayoutParameters;
            // A freshly inflated row has no layout params yet, so it gets full width plus the
            // computed height. A recycled row keeps its params and only its height is overwritten.
            if (layoutParams == null)
            {
                row.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(totalHeight * 1.65));
            }
            else
            {
                row.LayoutParameters.Height = (int)(totalHeight * 1.65);
            }

            return row;
        }
    }

    public class DocketSearchAdapter : BaseAdapter<DTODocketSearchResult>
    {
        private class ViewHolder : Java.Lang.Object
        {
            public TextView DocketNumber { get; set; }
        }
        private List<DTODocketSearchResult> _list;
        private Activity _context;

        public DocketSearchAdapter(Activity context) : base()
        {
            _context = context;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it appear only after the
        /// adapter is notified.
        /// </summary>
        public List<DTODocketSearchResult> ResultList { get { return _list; } }

        public void SwapList(List<DTODocketSearchResult> dockets)
        {
            // The old list object is emptied in place before being replaced, so any other code
            // still holding it sees it empty.
            if (_list != null)
                _list.Clear();
            _list = dockets;
            NotifyDataSetChanged();
        }

        public void ClearList()
        {
            // Empties the current list but keeps the reference, so Count drops to 0 and later
            // SwapList calls work as usual.
            if (_list != null)
                _list.Clear();
            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override DTODocketSearchResult this[int position]
        {
            get { return _list[position]; }
        }

        public override int Count
        {
            // Before the first SwapList the list is null, and this reports no rows so the view
            // never asks for one.
            get { return _list == null ? 0 : _list.Count; }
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
                view = _context.LayoutInflater.Inflate(Resource.Layout.row_docketsearch, null);
                holder.DocketNumber = view.FindViewById<TextView>(Resource.Id.docketsearch_docketnumberLabel);
                view.Tag = holder;
            }
        
            // Only the docket number is shown. The rest of each search result stays reachable
            // through the indexer or ResultList.
            holder.DocketNumber.Text = _list[position].number;

            return view;
        }
    }
}
