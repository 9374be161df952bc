/*
 * Lists product temperature readings, one row per reading, each showing its from and to
 * temperatures in °C. The row id is the reading's BarcodedPackageID. Rows are recycled through a
 * ViewHolder kept in the view's Tag. GetList exposes the held list, and Dispose empties it and
 * drops the activity reference.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Android.Views;
using VELVATRO.DTO;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using VELVATRO.DTO.SmartSCAN.WMS;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    public class ProductReadingListAdapter : BaseAdapter<DTOProductReading>
    {
        Activity _context;
        List<DTOProductReading> ProductReadingList;

        public int TotalLPCount { get; set; }

        public ProductReadingListAdapter(Activity context, List<DTOProductReading> list)
        {
            // A null list becomes an empty one; otherwise the caller's instance is kept, not
            // copied.
            ProductReadingList = list ?? new List<DTOProductReading>();
            _context = context;
            
        }
 
        public new void Dispose()
        {
            base.Dispose();
            _context = null;

            if(ProductReadingList != null)
            {
                ProductReadingList.Clear();
                ProductReadingList = null;
            }
        }

        public override long GetItemId(int position)
        {
            // The row id is the reading's BarcodedPackageID rather than its position.
            return ProductReadingList[position].BarcodedPackageID;
        }

        public override DTOProductReading this[int position]
        {
            get { return ProductReadingList[position]; }
        }

        public override int Count =>ProductReadingList.Count();

        public bool LicensePlateExist()
        {
            // True only for a non-null list with at least one reading, so it returns false after
            // Dispose.
            if (ProductReadingList?.Any() == true)
            {
                return true;
            } else
            {
                return false;
            }
        }

        public List<DTOProductReading> GetList()
        {
           
            // Returns the held list itself, so changes made through it show up in this adapter's
            // rows.
            return ProductReadingList;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            ViewHolder holder = null;
            if (view != null)
                holder= view.Tag as ViewHolder;

            // A new holder and row are made when there is no recycled view or its Tag is not a
            // ViewHolder.
            if (holder == null)
            {
                holder = new ViewHolder();
                view= _context.LayoutInflater.Inflate(Resource.Layout.ProductReadingListView_Entry, null);
                holder.PRFromValue = view.FindViewById<TextView>(Resource.Id.ProductReadingFromValue);
                holder.PRToValue = view.FindViewById<TextView>(Resource.Id.ProductReadingToValue);
                view.Tag = holder;
            }
         

            // Binding runs for both fresh and recycled rows, replacing any previous reading's
            // text.
            holder.SetProductReadingFields(ProductReadingList[position]);
           

            return view;
        }

        class ViewHolder : Java.Lang.Object
        {
         
            public void SetProductReadingFields(DTOProductReading ProductReading)
            {
                // Each value uses its default ToString with "°C" appended, so a reading of 4.5
                // shows as "4.5°C".
                PRFromValue.Text = (ProductReading.FromTempValue.ToString() + "°C");
                PRToValue.Text = (ProductReading.ToTempValue.ToString() + "°C");
            }

            public TextView PRFromValue { get; set; }
            public TextView PRToValue { get; set; }
           
        }
    }
}
