/*
 * Lists manifests as rows showing a fleet code and a runsheet number, using the list passed to the
 * constructor by reference. Rows are recycled through a private view holder kept in each view's
 * Tag, and assigning a manifest to the holder writes both texts. Dispose empties the shared list.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    public class RunsheetSelectAdapter : BaseAdapter<DTOManifest>
    {
        private List<DTOManifest> _list;
        private Activity _context;

        public RunsheetSelectAdapter(Activity context, List<DTOManifest> list)
        {
            _list = list;
            _context = context;
        }
        public new void Dispose()
        {
            base.Dispose();
            _context = null;
            if (_list != null)
                _list.Clear();
        }
        /// <summary>
        /// The row ID is the manifest's fleetId, so two manifests on the same fleet share an ID.
        /// </summary>
        public override long GetItemId(int position)
        {
            return _list[position].fleetId;
        }
        public override DTOManifest this[int position] => _list[position];
        public override int Count => _list.Count();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            ViewHolder holder = null;
            if (v != null)
                holder = v.Tag as ViewHolder;

            if (holder == null)
            {
                holder = new ViewHolder();
                v = _context.LayoutInflater.Inflate(Resource.Layout.Retrieval_JobTypeSelector, null);
                holder.UnitNumber = v.FindViewById<TextView>(Resource.Id.txt_RetrievalLine_vehicle);
                holder.RunsheetNumber = v.FindViewById<TextView>(Resource.Id.txt_RetrievalLine_job_type);
                v.Tag = holder;
            }
            // The holder's text views are set when the row is created, before this assignment
            // writes to them.
            holder.Runsheet = _list[position];
            return v;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView UnitNumber { get; set; }
            public TextView RunsheetNumber { get; set; }

            /// <summary>
            /// Write-only: setting a manifest copies its fleet code and number into the two cached
            /// text views.
            /// </summary>
            public DTOManifest Runsheet
            {
                set
                {
                    UnitNumber.Text = value.fleetCode;
                    RunsheetNumber.Text = value.number;

                }
            }
        }
    }

}
