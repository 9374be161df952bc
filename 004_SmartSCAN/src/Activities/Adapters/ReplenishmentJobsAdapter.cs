using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;

using SmartSCAN.UIClasses;

namespace SmartSCAN.Activities.Adapters
{
	/// <summary>
	/// Adapter for use within the <see cref="Activities.WMS.ReplenishmentJobsListActivity" />.
	/// This adapter uses an <see cref="ExpandableListView" />, so the data set is grouped by the <see cref="UIReplenishmentJobsByMovementDate.MovementDate" />
	/// for each <see cref="UIReplenishmentJobsByMovementDate" /> in the list.
	/// Each group contains a list of <see cref="UIReplenishmentJob" />s which represent the actual jobs that have the same movement date.
	/// </summary>
	public class ReplenishmentJobsAdapter : BaseExpandableListAdapter
	{
		private Activity _context;
		private ExpandableListView _parentListView;
		private List<UIReplenishmentJobsByMovementDate> _replenishmentJobsByMovementDates;

		public ReplenishmentJobsAdapter(Activity context, ExpandableListView parentListView) : base()
		{
			_context = context;
			_parentListView = parentListView;
			_replenishmentJobsByMovementDates = new List<UIReplenishmentJobsByMovementDate>();
		}

		/// <summary>
		/// Completely resets the list to contain the specified list of <see cref="UIReplenishmentJobsByMovementDate"/>
		/// </summary>
		/// <param name="replenishmentJobsByMovementDates"></param>
		public void SwapList(List<UIReplenishmentJobsByMovementDate> replenishmentJobsByMovementDates)
		{
			// Clearing before replacing means passing the adapter's own current list would leave
			// it empty.
			_replenishmentJobsByMovementDates.Clear();
			_replenishmentJobsByMovementDates = replenishmentJobsByMovementDates;
			NotifyDataSetChanged();
		}

		public void ExpandGroupsWithDate(DateTime date)
		{
			for (int i = 0; i < _replenishmentJobsByMovementDates.Count; ++i)
			{
				// Only the date part is compared, so the time of day in either value has no
				// effect.
				if (_replenishmentJobsByMovementDates[i].MovementDate.Date == date.Date)
				{
					// Expanding needs group positions, so this must run after SwapList has set the
					// new data.
					_parentListView.ExpandGroup(i);
				}
			}
		}

		public override int GroupCount
		{
			get { return _replenishmentJobsByMovementDates.Count; }
		}

		/// <summary>
		/// Stable ids are claimed, but group ids are positions and child ids are job ids.
		/// </summary>
		public override bool HasStableIds => true;

		public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
		{
			// Returns the child index, not the job; use GetReplenishmentJob for the job itself.
			return childPosition;
		}

		public override long GetChildId(int groupPosition, int childPosition)
		{
			// Child ids are job ids.
			return _replenishmentJobsByMovementDates[groupPosition].ReplenishmentJobs[childPosition].Id;
		}

		public UIReplenishmentJob GetReplenishmentJob(int groupPosition, int childPosition)
		{
			return _replenishmentJobsByMovementDates[groupPosition].ReplenishmentJobs[childPosition];
		}

		public override int GetChildrenCount(int groupPosition)
		{
			return _replenishmentJobsByMovementDates[groupPosition].ReplenishmentJobs.Count;
		}


		public override long GetGroupId(int groupPosition)
		{
			return groupPosition;
		}

		public override Java.Lang.Object GetGroup(int groupPosition)
		{
			return _replenishmentJobsByMovementDates[groupPosition];
		}

		public override bool IsChildSelectable(int groupPosition, int childPosition)
		{
			return true;
		}

		public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			//don't have to pass a parentView to inflate because the adapter adds the inflated button to the list view itself
			View item = convertView;
			ViewHolder holder = null;
			UIReplenishmentJobsByMovementDate group = _replenishmentJobsByMovementDates[groupPosition];
			UIReplenishmentJob replenishmentJob = group.ReplenishmentJobs[childPosition];

			if (item != null)
				holder = item.Tag as ViewHolder;

			if (holder == null)
			{
				holder = new ViewHolder();
				// Inflated without a parent, so root layout params in the item layout are not
				// applied.
				item = _context.LayoutInflater.Inflate(Resource.Layout.replenishment_job_item, null);

				CreateHolderControls(holder, item);

				item.Tag = holder;
			}

			holder.JobNumber.Text = replenishmentJob.Number;
			holder.Product.Text = $"({replenishmentJob.ProductCode}) {replenishmentJob.ProductDescription}";
			holder.Location.Text = replenishmentJob.StorageBinFullName;

			return item;
		}

		private void CreateHolderControls(ViewHolder holder, View view)
		{
			holder.JobNumber = view.FindViewById<TextView>(Resource.Id.replenishment_job_number);
			holder.Product = view.FindViewById<TextView>(Resource.Id.replenishment_job_product_text);
			holder.Location = view.FindViewById<TextView>(Resource.Id.replenishment_job_location_value);
		}

		public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
		{
			//don't have to pass a parentView to inflate because the adapter adds the inflated button to the list view itself
			View item = convertView;
			GroupViewHolder holder = null;
			UIReplenishmentJobsByMovementDate group = _replenishmentJobsByMovementDates[groupPosition];

			if (item != null)
				holder = item.Tag as GroupViewHolder;

			if (holder == null)
			{
				holder = new GroupViewHolder();
				item = _context.LayoutInflater.Inflate(Resource.Layout.text_group, null);
				holder.MovementDate = item.FindViewById<TextView>(Resource.Id.listitem_text);

				item.Tag = holder;
			}

			// Dates are shown day first, for example 05/03/2024.
			holder.MovementDate.Text = group.MovementDate.ToString("dd/MM/yyyy");

			return item;
		}

		private class ViewHolder : Java.Lang.Object
		{
			public TextView JobNumber { get; set; }
			public TextView Product { get; set; }
			public TextView Location { get; set; }
		}

		private class GroupViewHolder : Java.Lang.Object
		{
			public TextView MovementDate { get; set; }
		}
	}
}
