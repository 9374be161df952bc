/*
 * Lists stock-take jobs, one row per DTOStockTakeJob, showing the job number, an optional account
 * owner and the number of locations remaining. SwapList replaces the backing list and notifies the
 * view. Count reports zero until a list is supplied. GetView reuses a tagged ViewHolder for each
 * row. It hides the owner views when the name is blank and places the location count below
 * whichever view is then the last visible one above it.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using VELVATRO.DTO.SmartSCAN.WMS;

namespace SmartSCAN
{
    internal class StockTakeJobsAdapter : BaseAdapter<DTOStockTakeJob>
    {
        private List<DTOStockTakeJob> _list;
        private Activity _context;

        public StockTakeJobsAdapter(Activity context)
        {
            _context = context;
        }

        /// <summary>
        /// The old list is cleared before the new one is taken, so a caller still holding it sees
        /// it emptied. Passing the same list object clears it and leaves the adapter empty.
        /// </summary>
        public void SwapList(List<DTOStockTakeJob> stockTakeJobs)
        {
            if(_list != null)
            {
                _list.Clear();
            }

            _list = stockTakeJobs;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Hides the base Dispose; after it, Count returns 0 and the indexer cannot be used.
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

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Throws for a position outside the list, or when no list has been set.
        /// </summary>
        public override DTOStockTakeJob this[int position]
        {
            get
            {
                return _list[position];
            }
        }

        public override int Count
        {
            get
            {
                // No list yet means an empty view rather than an error.
                if (_list == null)        
                    return 0;
                return _list.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            StockTakeJobsAdapter.ViewHolder holder = null;
            View row = convertView;
            if (row != null)
            {
                holder = row.Tag as StockTakeJobsAdapter.ViewHolder;
            }

            if (holder == null)
            {
                holder = new StockTakeJobsAdapter.ViewHolder();
                row = _context.LayoutInflater.Inflate(Resource.Layout.StockTakeRowView, null);
                holder.JobNumber = row.FindViewById<TextView>(Resource.Id.txtJobNumber);
                holder.AccOwnerLabel = row.FindViewById<TextView>(Resource.Id.lblAccOwner);
                holder.AccOwner = row.FindViewById<TextView>(Resource.Id.txtAccOwner);
                holder.LocationCount = row.FindViewById<TextView>(Resource.Id.txtLocationCount);
                row.Tag = holder;
            }

            // These layout params belong to a possibly recycled row, so the Below rule is set on
            // every call; AddRule replaces the anchor left by the previous job.
            var layoutParams = (RelativeLayout.LayoutParams)holder.LocationCount.LayoutParameters;
            // A null, empty or whitespace owner hides both owner views and anchors the count under
            // the job number; otherwise it goes under the owner text.
            if (string.IsNullOrWhiteSpace(_list[position].accOwnerName))
            {
                holder.AccOwnerLabel.Visibility = ViewStates.Gone;
                holder.AccOwner.Visibility = ViewStates.Gone;
                layoutParams.AddRule(LayoutRules.Below, holder.JobNumber.Id);
            }
            else
            {
                holder.AccOwnerLabel.Visibility = ViewStates.Visible;
                holder.AccOwner.Visibility = ViewStates.Visible;
                layoutParams.AddRule(LayoutRules.Below, holder.AccOwner.Id);
            }

            holder.ShowData(_list[position]);

            return row;
        }
       
        class ViewHolder : Java.Lang.Object
        {
            public TextView JobNumber { get; set; }
            public TextView AccOwnerLabel { get; set; }
            public TextView AccOwner { get; set; }
            public TextView LocationCount { get; set; }

            /// <summary>
            /// The owner text is set even when its view is hidden; the remaining count is shown as
            /// a plain number.
            /// </summary>
            public void ShowData(DTOStockTakeJob job)
            {
                JobNumber.Text = job.number;
                AccOwner.Text = job.accOwnerName;
                LocationCount.Text = job.LocationCountRemaining.ToString();
            }
        }
    }
}
