using System;
using System.Collections.Generic;

using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.App;
using Android.Graphics.Drawables;

namespace SmartSCAN
{
	/// <summary>
	/// Clas holding list item data
	/// </summary>
	public class MenuListItem
	{
		/// <summary>
		/// Name of list item
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Resource id of image to display
		/// </summary>
		public int resId { get; set; }
		/// <summary>
		/// Intent of activity to start when list item is clicked
		/// </summary>
		public Intent menuIntent { get; set; }

		/// <summary>
		/// Colour to set the text on the list item it
		/// </summary>
		public int textColour { get; set; }
		/// <summary>
		/// Disposes of unmanaged resources
		/// </summary>
		public void Dispose()
		{
			// dispose of reference to intent not context, intent is managed by dalvik
			this.menuIntent = null;
		}
	}

	/// <summary>
	/// Adapter class for MainMenuActivity ListView
	/// </summary>
	public class MenuListAdapter : BaseAdapter<MenuListItem>
	{
		private List<MenuListItem> _list;
		private Activity _context;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context">Reference to context</param>
		/// <param name="list"></param>
		public MenuListAdapter(Activity context, List<MenuListItem> list)
		{
			_context = context;
			_list = list;
		}

		/// <summary>
		/// Disposes of unmanaged resources
		/// </summary>
		public void Dispose()
		{
			base.Dispose();

			_context = null;
			_list = null;
		}

		/// <summary>
		/// Clears the list adapter
		/// </summary>
		public void ClearList()
		{
			// This clears the caller's own list, because the adapter keeps the list reference
			// rather than a copy.
			_list?.Clear();
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Gets the id (position) of the specified item
		/// </summary>
		/// <param name="position">The item position</param>
		/// <returns>Thge id of item</returns>
		public override long GetItemId(int position)
		{
			return position;
		}

		/// <summary>
		/// Gets the reference to hte item ath hte specified position
		/// </summary>
		/// <param name="position">the item position</param>
		/// <returns>Relerence to list item</returns>
		public override MenuListItem this[int position]
		{
			get
			{
				// Unlike Count, this throws if the list is null, for example after Dispose.
				return _list[position];
			}
		}
		/// <summary>
		/// Gets the number of items in the adapter
		/// </summary>
		public override int Count
		{
			get
			{
				return _list == null ? 0 : _list.Count;
			}
		}
		/// <summary>
		/// Gets a reference to the list view at the specified position
		/// </summary>
		/// <param name="position">The position of the list item</param>
		/// <param name="convertView">Id of item reource to inserrt data into</param>
		/// <param name="parent">Parent view</param>
		/// <returns>Reference to list view item</returns>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			MenuListItem item = _list[position];

			View view = null;

			// A resId of zero marks a section header: no icon or intent, and upper-case text in
			// the header layout.
			if (item.resId == 0)
			{
				// convertView is never reused, so every row is inflated fresh on each call.
				view = _context.LayoutInflater.Inflate(Resource.Layout.main_menu_header_item, null);

				// text
				var tText = view.FindViewById<TextView>(Resource.Id.header_text);
				tText.Text = item.name.ToUpper();
			}
			else
			{
				view = _context.LayoutInflater.Inflate(Resource.Layout.main_menu_item, null);
				
				// text
				var tText = view.FindViewById<TextView>(Resource.Id.Text);
				tText.Text = item.name;

				// Only positive values are applied; zero means the layout's default colour.
				if(item.textColour > 0)
				{
					HelperFunctions.SetTextColor(tText, item.textColour);
				}
				// icon
				view.FindViewById<ImageView>(Resource.Id.Icon).SetImageResource(item.resId);

			}
			
			return view;
		}
	}
}
