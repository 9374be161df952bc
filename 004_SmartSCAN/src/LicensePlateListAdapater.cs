/*
 * Lists the license plates scanned against the detail line currently selected in
 * Database.Instance. Each row shows "LP n of Qty", the plate's barcode and its pallet number. The
 * barcode is green once the plate count has reached the line's quantity and red before that,
 * decided once when the adapter is built. Row views are recycled through a ViewHolder kept in the
 * view's Tag.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Obdero.ErpShared;
using VELVATRO.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using LicensePlate = VELVATRO.DTO.JobDetailLine.LicensePlate;

namespace SmartSCAN
{
    public class LicensePlateListAdapater : BaseAdapter<LicensePlate>
    {
        Activity _context;
        /// <summary>
        /// Read once when the adapter is created, so a later change of selected line is not seen by
        /// this instance.
        /// </summary>
        readonly JobDetailLine JobDetailLine = Database.Instance.CurrentlySelectedDetailLine;
        public readonly bool LPMaxReached;

        public int TotalLPCount { get; set; }

        List<LicensePlate> LicensePlateList;

        public LicensePlateListAdapater(Activity context, List<LicensePlate> list)
        {
            LicensePlateList = list ?? new List<LicensePlate>();
            _context = context;
            // Example: 3 plates against a Qty of 3 gives true, and 2 of 3 gives false. Plates
            // added to the list afterwards do not change it.
            LPMaxReached = LicensePlateList.Count >= JobDetailLine.Qty;

        }

        public new void Dispose()
        {
            base.Dispose();
            _context = null;

            if(LicensePlateList != null)
            {
                LicensePlateList.Clear();
                LicensePlateList = null;
            }
        }

        public override long GetItemId(int position)
        {
            return LicensePlateList[position].BarcodedPackageID;
        }

        public override LicensePlate this[int position]
        {
            get { return LicensePlateList[position]; }
        }

        public override int Count => LicensePlateList.Count();

        public bool LicensePlateExist()
        {
            // True only for a non-null list with at least one plate, so it returns false after
            // Dispose.
            if (LicensePlateList?.Any() == true)
            {
                return true;
            } else
            {
                return false;
            }
        }

        public List<LicensePlate> GetList()
        {
           
            // Returns the held list itself, so changes made through it show up in this adapter's
            // rows.
            return LicensePlateList;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            ViewHolder holder = null;
            if (view != null)
                holder= view.Tag as ViewHolder;

            if (holder == null)
            {
                holder = new ViewHolder();
                view= _context.LayoutInflater.Inflate(Resource.Layout.LicensePlateList_Entry, null);
                holder.LPPalletValue = view.FindViewById<TextView>(Resource.Id.LPPalletValue);
                holder.LPLabelValue = view.FindViewById<TextView>(Resource.Id.LPLabelValue);
                holder.LPValue = view.FindViewById<TextView>(Resource.Id.LPValue);
                // The colour is set only when a holder is created. A recycled row keeps its
                // colour, which is correct because LPMaxReached never changes.
                if (LPMaxReached)
                {
                    holder.LPValue.SetTextColor(Color.DarkGreen);
                } else
                {
                    holder.LPValue.SetTextColor(Color.Red);
                }
                view.Tag = holder;
            }

            // Numbering is one-based from the position. With Qty 5, position 0 reads "LP 1 of 5:
            // ", and F0 drops decimals from the quantity.
            holder.LPLabelValue.Text = $"LP {position + 1} of {JobDetailLine.Qty:F0}: ";
            holder.SetLicensePlateFields(LicensePlateList[position]);


            return view;
        }

        class ViewHolder : Java.Lang.Object
        {
            public void SetLicensePlateFields(LicensePlate LicensePlate)
            {
                LPValue.Text = LicensePlate.Barcode;
                LPPalletValue.Text = LicensePlate.PalletNumber;
            }

            public TextView LPLabelValue { get; set; }
            public TextView LPValue { get; set; }
            public TextView LPPalletValue { get; set; }
        }
    }

   

   
}
