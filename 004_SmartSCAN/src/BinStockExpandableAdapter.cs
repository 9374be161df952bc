/*
 * Shows a scanned storage bin's stock as an expandable list. Each
 * UIScannedStorageBinStockProductGroup is a group row, and each entry of its ChildItems is a child
 * row. Group rows show the product description and quantity and hide the location and allocation
 * views. Child rows show the license plate, reserved quantity, batch, serial, SSCC, GTIN and date
 * requirement, hide blank fields, and chain RelativeLayout Below anchors through the visible ones.
 * Both row kinds keep their view lookups in a holder stored in the row's Tag. GetGroup and
 * GetChild return null, so the rows read their data straight from the list.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    public class BinStockExpandableAdapter : BaseExpandableListAdapter
    {
        readonly Context _context;
        /// <summary>
        /// This is the bin's own Stock list, not a copy, so changes made to scannedBin.Stock show
        /// up once the list view refreshes.
        /// </summary>
        readonly System.Collections.Generic.List<UIScannedStorageBinStockProductGroup> _binStock;

        public BinStockExpandableAdapter(Context context, UIScannedStorageBin scannedBin)
        {
            _context = context;
            _binStock = scannedBin.Stock;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Returns null, so callers that ask the adapter for a child object get nothing;
            // GetChildView indexes _binStock instead.
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Child ids are just the child positions within their group, and group ids below are
            // the group positions.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // An out-of-range groupPosition throws from the list indexer.
            return _binStock[groupPosition].ChildItems.Count;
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
            // Every child row reports itself as selectable, so child clicks are delivered.
            return true;
        }

        public override int GroupCount => _binStock.Count;

        public override bool HasStableIds => true;

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView,
            ViewGroup parent)
        {
            var item = _binStock[groupPosition];

            var row = convertView;
            var holder = (row?.Tag as ProductGroupViewHolder) ?? null;

            if (holder == null)
            {
                holder = new ProductGroupViewHolder();
                // The inflater comes from the context's system service, and rows are inflated with
                // no parent.
                var inflater = _context.GetSystemService("layout_inflater") as LayoutInflater;
                row = inflater.Inflate(Resource.Layout.BinStockExpandableProduct, null);

                holder.AllocDescription = row.FindViewById<TextView>(Resource.Id.allocDescription);
                holder.ProductValue = row.FindViewById<TextView>(Resource.Id.productValue);
                holder.Quantity = row.FindViewById<TextView>(Resource.Id.qtyValue);

                holder.LocLabel = row.FindViewById<TextView>(Resource.Id.productLocLabel);
                holder.LocValue = row.FindViewById<TextView>(Resource.Id.productLocValue);

                row.Tag = holder;
            }

            holder.Quantity.Text = item.QuantitySummary;
            holder.ProductValue.Text = item.ProductDescription;

            // In this adapter the location and allocation views are hidden on every group row.
            holder.LocLabel.Visibility = ViewStates.Gone;
            holder.LocValue.Visibility = ViewStates.Gone;
            holder.AllocDescription.Visibility = ViewStates.Gone;


            return row;
        }

        /// <summary>
        /// Private holder for child rows, kept in the row's Tag like the group holder.
        /// </summary>
        private class ProductViewHolder : Java.Lang.Object
        {
            public TextView licenseValue { get; set; }
            public TextView batchLabel { get; set; }
            public TextView batchValue { get; set; }

            public TextView serialLabel { get; set; }
            public TextView serialValue { get; set; }

            public TextView ssccLabel { get; set; }
            public TextView ssccValue { get; set; }

            public TextView gtinLabel { get; set; }
            public TextView gtinValue { get; set; }

            public TextView expiryLabel { get; set; }
            public TextView expiryValue { get; set; }
            public TextView ReservedValue { get; set; }

            /// <summary>
            /// Uses the same priority as AdapterViewHolder.DisplayGTIN: gtin8, then gtin13, then
            /// gtin14. Here the fallback writes "GTIN:" and "&lt;None&gt;" with a text input type
            /// instead of hiding the views. So gtinValue.Text is never blank after this call, and
            /// the GTIN check in GetChildView always takes its visible branch.
            /// </summary>
            public void UpdateGtin(string gtin8, string gtin13, string gtin14)
            {
                if (!string.IsNullOrWhiteSpace(gtin8))
                {
                    gtinLabel.Text = "GTIN8:";
                    gtinValue.Text = gtin8;
                    gtinValue.InputType = Android.Text.InputTypes.ClassNumber;
                }
                else if (!string.IsNullOrWhiteSpace(gtin13))
                {
                    gtinLabel.Text = "GTIN13:";
                    gtinValue.Text = gtin13;
                    gtinValue.InputType = Android.Text.InputTypes.ClassNumber;
                }
                else if (!string.IsNullOrWhiteSpace(gtin14))
                {
                    gtinLabel.Text = "GTIN14:";
                    gtinValue.Text = gtin14;
                    gtinValue.InputType = Android.Text.InputTypes.ClassNumber;
                }
                else
                {
                    gtinLabel.Text = "GTIN:";
                    gtinValue.Text = "<None>";
                    gtinValue.InputType = Android.Text.InputTypes.ClassText;
                }
            }

            public StatusFlags StatusFlags { get; set; } = StatusFlags.None;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild,
            View convertView, ViewGroup parent)
        {
            // The first index selects the product group and the second selects the stock line
            // inside it; either one out of range throws.
            var item = _binStock[groupPosition].ChildItems[childPosition];

            var row = convertView;
            var holder = (row?.Tag as ProductViewHolder) ?? null;

            if (holder == null)
            {
                holder = new ProductViewHolder();
                var inflater = _context.GetSystemService("layout_inflater") as LayoutInflater;
                row = inflater.Inflate(Resource.Layout.BinStockExpandableChild, null);

                holder.licenseValue = row.FindViewById<TextView>(Resource.Id.licenseValue);
                holder.batchLabel = row.FindViewById<TextView>(Resource.Id.batchLabel);
                holder.batchValue = row.FindViewById<TextView>(Resource.Id.batchValue);

                holder.serialLabel = row.FindViewById<TextView>(Resource.Id.serialLabel);
                holder.serialValue = row.FindViewById<TextView>(Resource.Id.serialValue);

                holder.ssccLabel = row.FindViewById<TextView>(Resource.Id.ssccLabel);
                holder.ssccValue = row.FindViewById<TextView>(Resource.Id.ssccValue);

                holder.gtinLabel = row.FindViewById<TextView>(Resource.Id.gtinLabel);
                holder.gtinValue = row.FindViewById<TextView>(Resource.Id.gtinValue);

                holder.expiryLabel = row.FindViewById<TextView>(Resource.Id.expiryLabel);
                holder.expiryValue = row.FindViewById<TextView>(Resource.Id.expiryValue);
                holder.ReservedValue = row.FindViewById<TextView>(Resource.Id.reservedValue);

                row.Tag = holder;
            }

            holder.licenseValue.Text = item.LicensePlateNumber;
            holder.ReservedValue.Text = item.AllocatedQuantityString;
            holder.batchValue.Text = item.Batch;
            holder.serialValue.Text = item.Serial;
            holder.ssccValue.Text = item.Sscc;
            // Must run before the layout block, which reads gtinValue.Text to decide whether the
            // GTIN is visible.
            holder.UpdateGtin(item.Gtin8, item.Gtin13, item.Gtin14);

            // Assume license-plate is last row. by default.
            // Gets adjusted based on batch/serial once displayed.
            int lastView = Resource.Id.licenseValue;

            #region Adjust row visibility and position

            // With no batch, lastView stays on the license plate.
            if (string.IsNullOrWhiteSpace(item.Batch))
            {
                holder.batchLabel.Visibility = ViewStates.Gone;
                holder.batchValue.Visibility = ViewStates.Gone;
            }
            else
            {
                lastView = Resource.Id.batchLabel;
                holder.batchLabel.Visibility = ViewStates.Visible;
                holder.batchValue.Visibility = ViewStates.Visible;
            }

            if (string.IsNullOrWhiteSpace(item.Serial))
            {
                holder.serialLabel.Visibility = ViewStates.Gone;
                holder.serialValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.serialLabel.Visibility = ViewStates.Visible;
                holder.serialValue.Visibility = ViewStates.Visible;
                // The serial always sits below the license plate. With a batch, it goes on the
                // same line right of batchValue with a margin of 10, and lastView stays on
                // batchLabel.
                var paramLabel = (RelativeLayout.LayoutParams)holder.serialLabel.LayoutParameters;
                paramLabel.AddRule(LayoutRules.Below, holder.licenseValue.Id);

                if (!string.IsNullOrWhiteSpace(item.Batch))
                {
                    paramLabel.AddRule(LayoutRules.RightOf, holder.batchValue.Id);
                    paramLabel.LeftMargin = 10;
                }
                else
                {
                    // With no batch, the serial takes the batch slot. Its RightOf anchor is
                    // cleared, by RemoveRule from API 17 or by an anchor of 0 on older versions,
                    // and later fields go below it.
                    paramLabel.LeftMargin = 0;
                    if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr1) paramLabel.AddRule(LayoutRules.RightOf, 0);
                    else paramLabel.RemoveRule(LayoutRules.RightOf);

                    lastView = Resource.Id.serialLabel;
                }
            }

            // IsNullOrEmpty, so an SSCC made only of whitespace is still shown.
            if (string.IsNullOrEmpty(item.Sscc))
            {
                holder.ssccLabel.Visibility = ViewStates.Gone;
                holder.ssccValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.ssccLabel.Visibility = ViewStates.Visible;
                holder.ssccValue.Visibility = ViewStates.Visible;

                var paramLabel = (RelativeLayout.LayoutParams)holder.ssccLabel.LayoutParameters;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
                {
                    // On API 17 and later the previous Below rule is dropped before adding the new
                    // one.
                    paramLabel.RemoveRule(LayoutRules.Below);
                }
                paramLabel.AddRule(LayoutRules.Below, lastView);
                lastView = Resource.Id.ssccLabel;
            }


            if (string.IsNullOrWhiteSpace(holder.gtinValue.Text))
            {

                holder.gtinLabel.Visibility = ViewStates.Gone;
                holder.gtinValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.gtinLabel.Visibility = ViewStates.Visible;
                holder.gtinValue.Visibility = ViewStates.Visible;

                var paramLabel = (RelativeLayout.LayoutParams)holder.gtinLabel.LayoutParameters;
                // Example: batch "B1", serial "S9" and an empty SSCC put the serial beside the
                // batch, the GTIN below batchLabel, and the expiry below gtinLabel.
                paramLabel.AddRule(LayoutRules.Below, lastView);

                lastView = holder.gtinLabel.Id;
            }

            // The date requirement is a string here. The label is the string form of
            // DateRequirementType followed by ":". This is the last field, so lastView is not
            // advanced.
            if (string.IsNullOrWhiteSpace(item.DateRequirement))
            {
                holder.expiryLabel.Visibility = ViewStates.Gone;
                holder.expiryValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.expiryLabel.Visibility = ViewStates.Visible;
                holder.expiryValue.Visibility = ViewStates.Visible;
                holder.expiryLabel.Text = item.DateRequirementType + ":";
                holder.expiryValue.Text = item.DateRequirement;
                var paramLabel = (RelativeLayout.LayoutParams)holder.expiryLabel.LayoutParameters;
                paramLabel.AddRule(LayoutRules.Below, lastView);
            }

            #endregion

            return row;
        }
    }
}
