using Android.App;
using Android.Views;
using Android.Widget;
using SmartSCAN.UIClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    /// <summary>
    /// This lists units of measure by Name, with at most one entry for each Id.
    /// </summary>
    public class ProductUomAdapter : BaseAdapter<UIProductUom>
    {
        /// <summary>
        /// Data Source of the Adapter
        /// </summary>
        private List<UIProductUom> _list;

        /// <summary>
        /// Parent Activity
        /// </summary>
        private Activity _context;

        /// <summary>
        /// Product UOM Adapter Constructor
        /// </summary>
        /// <param name="context"></param>
        public ProductUomAdapter(Activity context)
        {
            _list = new List<UIProductUom>();
            _context = context;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public new void Dispose()
        {
            // This is declared with new rather than override, so it only runs when called through
            // a ProductUomAdapter reference. After it runs, _list is null and every member that
            // uses it throws.
            base.Dispose();

            //Clean up context
            _context = null;
            if (_list != null)
            {
                _list.Clear();
                _list = null;
            }
        }

        /// <summary>
        /// Gets UOM by Id from the Collection
        /// </summary>
        /// <param name="id">Unique Identifier</param>
        /// <returns>Matching UOM Object</returns>
        public UIProductUom UomById(int id)
        {
            // This throws InvalidOperationException when no unit has the given id.
            return _list.Where(f => f.Id == id).First();
        }

        /// <summary>
        /// Add UOM Object
        /// </summary>
        /// <param name="uom"></param>
        public void AddUom(UIProductUom uom)
        {
            // A duplicate Id is ignored and the first one added is kept. The method does not call
            // NotifyDataSetChanged, so the caller has to refresh the list.
            if (!_list.Where(f => f.Id == uom.Id).Any())
            {
                _list.Add(uom);
            }
        }

        /// <summary>
        /// Gets the Item Id at the reqired Position
        /// </summary>
        /// <param name="position">List Position</param>
        /// <returns>Unique Identifier</returns>
        public override long GetItemId(int position)
        {
            // Ids come from the units themselves, and AddUom keeps them unique.
            return _list[position].Id;
        }

        /// <summary>
        /// Gets Data Item by List Position
        /// </summary>
        public override UIProductUom this[int position]
        {
            get { return _list[position]; }
        }

        /// <summary>
        /// Gets the List Count
        /// </summary>
        public override int Count
        {
            get { return _list.Count(); }
        }

        /// <summary>
        /// Gets a List View of the required position
        /// </summary>
        /// <param name="position"></param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // convertView is never reused. Every call inflates a new row, which discards the
            // assignment just above it.
            view = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);

            //Get Top Level Object from Collection
            UIProductUom productUom = this[position];

            //Get Controls from View
            TextView nameControl = view.FindViewById<TextView>(Android.Resource.Id.Text1);

            //Bind Values to TextControls
            nameControl.Text = productUom.Name;

            //Return View
            return view;
        }
    }
}
