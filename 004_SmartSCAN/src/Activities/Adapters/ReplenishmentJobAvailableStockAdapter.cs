/*
 * Binds available stock entries to list rows that show the license plate number, the storage bin
 * name and the quantity summary. SwapList makes the caller's list the backing list and notifies
 * the view. Count, the indexer, GetItemId and GetView then read that list by position. Item ids
 * come from each entry's LicensePlateId, not from its position. Rows are reused through a
 * ViewHolder kept in the view's Tag.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SmartSCAN.UIClasses;

namespace SmartSCAN.Activities.Adapters
{
	public class ReplenishmentJobAvailableStockAdapter : BaseAdapter<UIReplenishmentJobAvailableStock>
	{
		private Activity _context;
		private List<UIReplenishmentJobAvailableStock> _availableStock;

		public ReplenishmentJobAvailableStockAdapter(Activity context) : base()
		{
			_context = context;
			_availableStock = new List<UIReplenishmentJobAvailableStock>();
		}

		public new void Dispose()
		{
			base.Dispose();
			// The context and list are nulled after the base dispose, so any later call that reads
			// _availableStock, such as Count or GetView, throws a NullReferenceException.
			_context = null;
			_availableStock?.Clear();
			_availableStock = null;
		}

		/// <summary>
		/// Completely resets the list to contain the specified <see cref="UIReplenishmentJobAvailableStock"/>
		/// </summary>
		/// <param name="newAvailableStock"></param>
		public void SwapList(List<UIReplenishmentJobAvailableStock> newAvailableStock)
		{
			_availableStock.Clear();
			// The caller's list object itself becomes the backing list, so later edits the caller
			// makes to it appear here after the next notify.
			_availableStock = newAvailableStock;
			NotifyDataSetChanged();
		}

		public override long GetItemId(int position)
		{
			// The id is the stock entry's license plate id, so the same entry keeps its id even if
			// its position changes.
			return _availableStock[position].LicensePlateId;
		}

		public override UIReplenishmentJobAvailableStock this[int position]
		{
			get { return _availableStock[position]; }
		}

		public override int Count
		{
			get { return _availableStock.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			//don't have to pass a parentView to inflate because the adapter adds the inflated button to the list view itself
			if ((convertView?.Tag as ViewHolder) == null)
			{
				var holder = new ViewHolder();
				convertView = _context.LayoutInflater.Inflate(Resource.Layout.replenishment_job_available_stock_item, null);
				holder.LicenseValue = convertView.FindViewById<TextView>(Resource.Id.replenishment_job_available_stock_license_value);
				holder.LocationValue = convertView.FindViewById<TextView>(Resource.Id.replenishment_job_available_stock_location_value);
				holder.QuantityValue = convertView.FindViewById<TextView>(Resource.Id.replenishment_job_available_stock_quantity_value);
				convertView.Tag = holder;
			}

			// The holder is read back from Tag after the branch, so new rows and recycled rows are
			// filled by the same three assignments.
			UIReplenishmentJobAvailableStock availableStock = _availableStock[position];
			var viewHolder = (ViewHolder)convertView.Tag;
			viewHolder.LicenseValue.Text = availableStock.LicensePlateNumber;
			viewHolder.LocationValue.Text = availableStock.StorageBinFullName;
			viewHolder.QuantityValue.Text = availableStock.QuantitySummary;
			return convertView;
		}

		private class ViewHolder : Object
		{
			public TextView LicenseValue { get; set; }
			public TextView LocationValue { get; set; }
			public TextView QuantityValue { get; set; }
		}
	}
}
