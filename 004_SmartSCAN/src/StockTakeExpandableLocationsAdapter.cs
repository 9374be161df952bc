/*
 * Groups stock-take location names by row and shows them as an expandable list, one group per row
 * and one child per location. The row is the text before the first hyphen. The constructor builds
 * a dictionary from row name to that row's locations. Group positions follow the dictionary's
 * enumeration order through ElementAt. RemoveLocation and LocationExists find a location's row
 * with the same split. A removal drops the row once it has no locations left and asks the list to
 * redraw. Group views reuse a tagged view holder, while child views are built fresh from the
 * platform's single-line item layout.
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
    public class StockTakeExpandableLocationsAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// One group: the row prefix and every full location string sharing it, in input order.
        /// </summary>
        private class RowNameParent
        {
            public string Name { get; set; }
            public List<string> Locations { get; set; }
        }

        /// <summary>
        /// Keyed by row prefix, so each row forms exactly one group.
        /// </summary>
        private Dictionary<string, StockTakeExpandableLocationsAdapter.RowNameParent> _rowList;
        private Activity _context;

        public class RowNameViewHolder : Java.Lang.Object
        {
            public TextView RowName { get; set; }
            public TextView LocationCount { get; set; }
        }

        /// <summary>
        /// Example: "A-01-1", "A-01-2" and "B-03" give row A with two locations and row B with one.
        /// A string with no hyphen is its own row name, and duplicate strings are kept as separate
        /// children.
        /// </summary>
        public StockTakeExpandableLocationsAdapter(Activity context, List<string> array)
        {
            _rowList = new Dictionary<string, RowNameParent>();

            foreach (var location in array)
            {
                var parts = location.Split('-');
                var row = parts[0];
                RowNameParent rowParent = null;

                if (_rowList.ContainsKey(row))
                {
                    rowParent = _rowList[row];
                }

                if (rowParent == null)
                {
                    rowParent = new RowNameParent();
                    rowParent.Name = row;
                    rowParent.Locations = new List<string>();
                    _rowList.Add(row, rowParent);
                }               

                rowParent.Locations.Add(location);
            }

            _context = context;
        }

        /// <summary>
        /// Hides the base Dispose and empties every row list and the dictionary; _rowList is null
        /// afterwards, so the adapter must not be used again.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            _context = null;
            
            if(_rowList != null)
            {
                foreach(var rowName in _rowList.Values)
                {
                    if (rowName.Locations != null)
                    {
                        rowName.Locations.Clear();
                    }
                }

                _rowList.Clear();
                _rowList = null;
            }
        }

        /// <summary>
        /// Number of row groups, the same value GroupCount reports.
        /// </summary>
        public int RowCount
        {
            get { return _rowList.Count();  }
        }

        /// <summary>
        /// Removes one matching entry, and the row once it empties.
        /// </summary>
        public void RemoveLocation(string locationName)
        {
            // The row comes from the same split as in the constructor. An unknown row does nothing
            // and sends no change notice, while a known row notifies even if the location was not
            // in it.
            var parts = locationName.Split('-');
            var row = parts[0];
            if (_rowList.ContainsKey(row))
            {
                var rowName = _rowList[row];
                rowName.Locations.Remove(locationName);

                if (rowName.Locations.Count == 0)
                {
                    _rowList.Remove(row);
                }
                this.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Only the location's own row is searched; "A-01-1" is looked for in row A's list by exact
        /// text.
        /// </summary>
        public bool LocationExists(string locationName)
        {
            var parts = locationName.Split('-');
            var row = parts[0];
            if (_rowList.ContainsKey(row))
            {
                var rowName = _rowList[row];
                return rowName.Locations.Contains(locationName);
            }

            return false;
        }

        /// <summary>
        /// Returns no data object; GetGroupView and GetChildView read the locations straight from
        /// _rowList.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// ElementAt walks the dictionary up to groupPosition on each call, so positions match the
        /// order the rows were first added until one is removed.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            var rowNameParent = _rowList.ElementAt(groupPosition).Value;
            return rowNameParent.Locations.Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override int GroupCount { get { return _rowList.Count(); } }
        public override bool HasStableIds { get { return true; } }

        /// <summary>
        /// Reuses convertView only when its Tag holds a RowNameViewHolder; otherwise it inflates a
        /// new row and attaches a fresh holder.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {            
            var rowNameParent = _rowList.ElementAt(groupPosition).Value;

            View row = convertView;
            StockTakeExpandableLocationsAdapter.RowNameViewHolder holder = null;

            if (row != null)
            {
                holder = row.Tag as StockTakeExpandableLocationsAdapter.RowNameViewHolder;
            }

            if (holder == null)
            {
                holder = new StockTakeExpandableLocationsAdapter.RowNameViewHolder();
                var inflater = _context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
                row = inflater.Inflate(Resource.Layout.StocktakeLocationRowView, null);
                holder.RowName = row.FindViewById<TextView>(Resource.Id.txtStocktakeRowName);
                holder.LocationCount = row.FindViewById<TextView>(Resource.Id.txtLocationCount);
                row.Tag = holder;
            }
                        
            holder.RowName.Text = rowNameParent.Name;
            // A row holding three locations shows "(Location Count: 3)".
            holder.LocationCount.Text = $"(Location Count: {rowNameParent.Locations.Count})";
            return row;
        }

        /// <summary>
        /// childPosition indexes the row's list in insertion order; each call inflates a new
        /// simple_list_item_1 view and sets its text.
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var rowNameParent = _rowList.ElementAt(groupPosition).Value;
            var item = rowNameParent.Locations[childPosition];

            View view = convertView;
            view = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = item;
            return view;
        }
    }

}
