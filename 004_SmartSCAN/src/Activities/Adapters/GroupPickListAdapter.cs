/*
 * Feeds a list view with group pick jobs and shows each job's Label in a row built from the
 * pick_dockets_listitem layout. ReplaceList refills the adapter's own list and tells the view to
 * redraw. Count, GetItem, the indexer and GetView then read that list by position. A recycled row
 * keeps its holder in Tag, so only new rows are inflated and searched for their TextView.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Interop;
using SmartSCAN.UIClasses;


namespace SmartSCAN.Activities.Adapters
{
	class GroupPickListAdapter : BaseAdapter
	{

		private Context _context;
		private List<UIGroupPickJob> _groupPickJobs;


		public GroupPickListAdapter(Context context)
		{
			this._context = context;
			_groupPickJobs = new List<UIGroupPickJob>();
		}

		public void ReplaceList(IEnumerable<UIGroupPickJob> groupPickJobs)
		{
			// Clear and AddRange copy the incoming items into the adapter's own list, so the
			// caller's collection can change later without affecting what is shown.
			_groupPickJobs.Clear();
			_groupPickJobs.AddRange(groupPickJobs);
			NotifyDataSetChanged();
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return _groupPickJobs[position];
		}

		public override long GetItemId(int position)
		{
			// The position is used as the id, so ids are not tied to a job and move when the list
			// is replaced.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{

			View item = convertView;
			GroupPickListAdapterViewHolder holder = null;
			UIGroupPickJob groupPickJobs = _groupPickJobs[position];

			if (item != null)
				holder = item.Tag as GroupPickListAdapterViewHolder;

			if (holder == null)
			{
				holder = new GroupPickListAdapterViewHolder();
				var inflater = _context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>();
				// Passing the parent with false lets the parent's layout parameters apply while
				// leaving the list view to attach the row.
				item = inflater.Inflate(Resource.Layout.pick_dockets_listitem, parent, false);
				holder.LabelValue = item.FindViewById<TextView>(Resource.Id.pick_dockets_LabelValue);



				item.Tag = holder;
			}

			holder.LabelValue.Text = groupPickJobs.Label;

			return item;
		}

		public UIGroupPickJob this[int position]
		{
			get { return _groupPickJobs[position]; }
		}

		public override int Count
		{
			get { return _groupPickJobs.Count; }
		}
	}

	class GroupPickListAdapterViewHolder : Java.Lang.Object
	{
		public TextView LabelValue { get; set; }


	}
}
