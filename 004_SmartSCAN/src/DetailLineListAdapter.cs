/*
 * Binds a list of job detail lines to rows inflated from the DetailLineList_Entry layout, one row
 * per line, with the line's LineId as the row id. When Android recycles a row view, the lookups of
 * its text views are cached in a ViewHolder kept in the view's Tag. Filling those text views from
 * a line is left entirely to HelperFunctions.SetDetailLineFields. Dispose empties the list and
 * drops the activity reference.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    public class DetailLineListAdapter : BaseAdapter<JobDetailLine>
    {
        /// <summary>
        /// Holds the caller's list instance itself, not a copy.
        /// </summary>
        List<JobDetailLine> JobDetailList;
        Activity _context;

        public DetailLineListAdapter(Activity context, List<JobDetailLine> list)
        {
            // A null list becomes an empty one, so Count, the indexer and GetView need no null
            // checks.
            JobDetailList = list ?? new List<JobDetailLine>();
            _context = context;
        }

        /// <summary>
        /// Because this clears the shared list instance, the caller's list is emptied too.
        /// Afterwards the list field is null, so the adapter must not be asked for rows again.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _context = null;

            if (JobDetailList != null)
            {
                JobDetailList.Clear();
                JobDetailList = null;
            }
        }

        public override long GetItemId(int position)
        {
            // The row id is the line's own LineId, widened to long, rather than the position.
            return JobDetailList[position].LineId;
        }

        public override JobDetailLine this[int position]
        {
            get { return JobDetailList[position]; }
        }

        public override int Count => JobDetailList.Count();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A null convertView, or one whose Tag is not a ViewHolder, falls through to inflating
            // a fresh row.
            ViewHolder holder = convertView?.Tag as ViewHolder;
            if (holder == null)
            {
                holder = new ViewHolder();
                // Inflated without a parent, so the row is not attached here; the list view
                // attaches the returned view itself.
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.DetailLineList_Entry, null);
                holder.ReceiverValue = convertView.FindViewById<TextView>(Resource.Id.ReceiverValue);
                holder.ProductHeaderValue = convertView.FindViewById<TextView>(Resource.Id.ProductHeaderValue);
                holder.DescriptionValue = convertView.FindViewById<TextView>(Resource.Id.DescriptionValue);
                holder.QuantityLabel = convertView.FindViewById<TextView>(Resource.Id.PalletQuantityValue);
                holder.QuantityValue = convertView.FindViewById<TextView>(Resource.Id.QuantityValue);
                holder.CubeLabel = convertView.FindViewById<TextView>(Resource.Id.PalletCubeValue);
                holder.CubeValue = convertView.FindViewById<TextView>(Resource.Id.CubeValue);
                holder.DimLabel = convertView.FindViewById<TextView>(Resource.Id.PalletDimsValue);
                holder.DimValue = convertView.FindViewById<TextView>(Resource.Id.DimValue);
                holder.PalletSpaceLabel = convertView.FindViewById<TextView>(Resource.Id.PalletSpaceValue);
                holder.PalletSpaceValue = convertView.FindViewById<TextView>(Resource.Id.PalletSpaceActualValue);
                holder.WeightLabel = convertView.FindViewById<TextView>(Resource.Id.PalletWeightValue);
                holder.WeightValue = convertView.FindViewById<TextView>(Resource.Id.WeightValue);
                // Storing the holder in the Tag lets a recycled row skip every FindViewById call
                // above.
                convertView.Tag = holder;
            }

            // Binding runs for both fresh and recycled rows, so a recycled row's old values are
            // always overwritten.
            holder.SetDetailLineFields(JobDetailList[position]);
            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag accepts only Java objects.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public void SetDetailLineFields(JobDetailLine JobDetailLine)
            {
                HelperFunctions.SetDetailLineFields(DescriptionValue, JobDetailLine, 
                    ReceiverValue, ProductHeaderValue, QuantityValue, CubeValue, DimValue, 
                    PalletSpaceValue, WeightValue);

            }

            public TextView ReceiverValue { get; set; }
            public TextView ProductHeaderValue { get; set; }
            public TextView DescriptionValue { get; set; }
            public TextView QuantityLabel { get; set; }
            public TextView QuantityValue { get; set; }
            public TextView CubeLabel { get; set; }
            public TextView CubeValue { get; set; }
            public TextView DimLabel { get; set; }
            public TextView DimValue { get; set; }
            public TextView PalletSpaceLabel { get; set; }
            public TextView PalletSpaceValue { get; set; }
            public TextView WeightLabel { get; set; }
            public TextView WeightValue { get; set; }
        }
    }



}
