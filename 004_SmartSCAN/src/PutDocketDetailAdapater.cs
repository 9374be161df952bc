/*
 * Drives an ExpandableListView of put-away docket details. Each group is a PutDocketDetail showing
 * its AllocatedDescription, and each child is one entry of that group's details list. GetChildView
 * fills a ChildViewHolder in three steps. DisplayGeneralValues copies the row's text into the
 * value views, and AdjustNullLabels hides empty optional fields and re-chains the RelativeLayout
 * Below rules so the visible labels stack without gaps. DisplayGTIN then places the GTIN line
 * under the last label in that chain. The holder's _lastLabelId carries the chain between these
 * calls, so their order matters, and recycled child views rely on every visibility and rule being
 * set again for each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace SmartSCAN
{
    public class PutDocketDetailAdapater : BaseExpandableListAdapter
    {
        private class GroupViewHolder : Java.Lang.Object
        {
            public TextView AllocateName { get; set; }
        }
        /// <summary>
        /// Besides caching the child row's TextViews, this holder tracks the layout chain used to
        /// stack the optional labels.
        /// </summary>
        private class ChildViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// Id of the lowest visible label placed so far. The chain starts at the product label,
            /// which every later optional label stacks beneath.
            /// </summary>
            private int _lastLabelId = Resource.Id.putdocketdetailchild_grnprodLabel;
            public TextView PreferredLocationLabel { get; set; }
            public TextView PreferredLocationValue { get; set; }
            public TextView ProductValue { get; set; }
            public TextView LicensePlateValue { get; set; }
            public TextView QtyValue { get; set; }
            public TextView BatchLabel { get; set; }
            public TextView BatchValue { get; set; }
            public TextView SerialLabel { get; set; }
            public TextView SerialValue { get; set; }
            public TextView SSCCLabel { get; set; }
            public TextView SSCCValue { get; set; }
            public TextView GTINLabel { get; set; }
            public TextView GTINValue { get; set; }

            /// <summary>
            /// Must run before AdjustNullLabels, which decides visibility from the Text values set
            /// here. The product line combines code and description, e.g. pCode "ABC" and pDesc
            /// "Widget" give "(ABC) Widget".
            /// </summary>
            public void DisplayGeneralValues(PutDocketDetailRow detail)
            {
                PreferredLocationValue.Text = detail.preferredLocation;
                ProductValue.Text = $"({detail.pCode}) {detail.pDesc}";
                LicensePlateValue.Text = detail.licensePlate;
                QtyValue.Text = detail.qtySummary;
                BatchValue.Text = detail.batch;
                SerialValue.Text = detail.serial;
                SSCCValue.Text = detail.sscc;
            }

            public void AdjustNullLabels()
            {
                // Reset for every row because the holder is reused. Without it, the batch label
                // could be anchored to a label from the previous row's chain that sits below it in
                // the layout.
                _lastLabelId = Resource.Id.putdocketdetailchild_grnprodLabel;

                if (string.IsNullOrWhiteSpace(PreferredLocationValue.Text))
                {
                    PreferredLocationValue.Visibility = ViewStates.Gone;
                    PreferredLocationLabel.Visibility = ViewStates.Gone;
                    var productValueLp = (RelativeLayout.LayoutParams)ProductValue.LayoutParameters;
                    // An anchor of 0 removes the Below rule, so with no preferred location the
                    // product value no longer hangs under a hidden label.
                    productValueLp.AddRule(LayoutRules.Below, 0);
                }
                else
                {
                    PreferredLocationValue.Visibility = ViewStates.Visible;
                    PreferredLocationLabel.Visibility = ViewStates.Visible;
                    var productValueLp = (RelativeLayout.LayoutParams)ProductValue.LayoutParameters;
                    // Restores the rule on a recycled view where an earlier row had removed it.
                    productValueLp.AddRule(LayoutRules.Below, PreferredLocationLabel.Id);
                }

                if (!string.IsNullOrWhiteSpace(BatchValue.Text))
                {
                    BatchValue.Visibility = ViewStates.Visible;
                    BatchLabel.Visibility = ViewStates.Visible;
                    var batchLabelLp = (RelativeLayout.LayoutParams)BatchLabel.LayoutParameters;
                    // Batch goes directly under the current bottom label (the product label at
                    // this point) and becomes the new bottom of the chain.
                    batchLabelLp.AddRule(LayoutRules.Below, _lastLabelId);
                    _lastLabelId = BatchLabel.Id;
                }
                else
                {
                    BatchValue.Visibility = ViewStates.Gone;
                    BatchLabel.Visibility = ViewStates.Gone;
                }

                if (!string.IsNullOrWhiteSpace(SerialValue.Text))
                {
                    SerialLabel.Visibility = ViewStates.Visible;
                    SerialValue.Visibility = ViewStates.Visible;
                    var serialLabelLp = (RelativeLayout.LayoutParams)SerialLabel.LayoutParameters;

                    // Without a batch, the serial takes the batch's place on its own line. Its
                    // RightOf rule and left margin are cleared in case a recycled view had placed
                    // it beside the batch.
                    if (string.IsNullOrWhiteSpace(BatchValue.Text))
                    {
                        serialLabelLp.AddRule(LayoutRules.RightOf, 0);
                        serialLabelLp.SetMargins(0, 0, 0, 0);

                        serialLabelLp.AddRule(LayoutRules.Below, _lastLabelId);
                        _lastLabelId = SerialLabel.Id;
                    }
                    else
                    {
                        // With a batch, the serial sits on the batch's line, 5 px to the right of
                        // the batch value and top-aligned with it. _lastLabelId stays at the batch
                        // label, so SSCC and GTIN still stack below that shared line.
                        serialLabelLp.AddRule(LayoutRules.RightOf, BatchValue.Id);
                        serialLabelLp.SetMargins(5, 0, 0, 0);
                        serialLabelLp.AddRule(LayoutRules.AlignTop, BatchValue.Id);
                        
                    }
                }
                else
                {
                    SerialLabel.Visibility = ViewStates.Gone;
                    SerialValue.Visibility = ViewStates.Gone;
                }


                if (!string.IsNullOrWhiteSpace(SSCCValue.Text))
                {
                    SSCCLabel.Visibility = ViewStates.Visible;
                    SSCCValue.Visibility = ViewStates.Visible;
                    var ssccLabelLp = (RelativeLayout.LayoutParams)SSCCLabel.LayoutParameters;
                    // SSCC stacks under whichever label is currently lowest: product, batch or the
                    // standalone serial.
                    ssccLabelLp.AddRule(LayoutRules.Below, _lastLabelId);
                    _lastLabelId = SSCCLabel.Id;
                }
                else
                {
                    SSCCValue.Visibility = ViewStates.Gone;
                    SSCCLabel.Visibility = ViewStates.Gone;
                }
            }

            /// <summary>
            /// Shows at most one GTIN, preferring GTIN8, then GTIN13, then GTIN14. For example, a
            /// blank gtin8 with gtin13 set gives the label "GTIN13:". Clearing GTINValue first
            /// stops a recycled row's old value from keeping the line visible when all three are
            /// blank.
            /// </summary>
            public void DisplayGTIN(string gtin8, string gtin13, string gtin14)
            {
                GTINValue.Text = "";

                if(!string.IsNullOrWhiteSpace(gtin8))
                {
                    GTINLabel.Text = "GTIN8:";
                    GTINValue.Text = gtin8;
                }
                else if(!string.IsNullOrWhiteSpace(gtin13))
                {
                    GTINLabel.Text = "GTIN13:";
                    GTINValue.Text = gtin13;
                }
                else if (!string.IsNullOrWhiteSpace(gtin14))
                {
                    GTINLabel.Text = "GTIN14:";
                    GTINValue.Text = gtin14;
                }
                if(!string.IsNullOrWhiteSpace(GTINValue.Text))
                {
                    GTINLabel.Visibility = ViewStates.Visible;
                    GTINValue.Visibility = ViewStates.Visible;
                    var gtinLabelLp = (RelativeLayout.LayoutParams)GTINLabel.LayoutParameters;
                    // Depends on AdjustNullLabels having already run for this row. The GTIN line
                    // is last, so _lastLabelId is not advanced.
                    gtinLabelLp.AddRule(LayoutRules.Below, _lastLabelId);
                }
                else
                {
                    GTINLabel.Visibility = ViewStates.Gone;
                    GTINValue.Visibility = ViewStates.Gone;
                }
            }
        }

        private Activity _context;
        private ExpandableListView _parentListView;
        private List<PutDocketDetail> _groupedDetails;

        public PutDocketDetailAdapater(Activity context, ExpandableListView parentListView, List<PutDocketDetail> groupedDetails)
        {
            _context = context;
            _groupedDetails = groupedDetails;
            _parentListView = parentListView;
        }
        public override int GroupCount
        {
            get
            {
                return _groupedDetails.Count();
            }
        }

        public override bool HasStableIds
        {
            get
            {
                // Ids are plain positions, which do not follow an item when the lists change, so
                // they are reported as not stable.
                return false;
            }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return _groupedDetails[groupPosition].details[childPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Only the child's position is used, so the id is unique within its group, not across
            // groups.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return _groupedDetails[groupPosition].details.Count();
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return _groupedDetails[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // Child rows are display-only and cannot be selected.
            return false;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View view = convertView;
            GroupViewHolder holder = null;
            var detail = _groupedDetails[groupPosition];
            if (view != null)
                holder = view.Tag as GroupViewHolder;

            if (holder == null)
            {
                holder = new GroupViewHolder();
                view = _context.LayoutInflater.Inflate(Resource.Layout.row_putdocketdetailparent, null);
                holder.AllocateName = view.FindViewById<TextView>(Resource.Id.putdocketdetailparent_allocationdescLabel);
                view.Tag = holder;
            }

            holder.AllocateName.Text = detail.AllocatedDescription;

            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ChildViewHolder holder = null;
            var group = _groupedDetails[groupPosition];
            var detail = group.details[childPosition];

            if (view != null)
                holder = view.Tag as ChildViewHolder;

            if(holder == null)
            {
                holder = new ChildViewHolder();
                view = _context.LayoutInflater.Inflate(Resource.Layout.row_putdocketdetailchild, null);
                CreateChildViewHolderControls(ref holder, view);
                view.Tag = holder;
            }

            // The order is required: values first, then visibility and stacking based on those
            // values, then the GTIN line anchored to the chain's final label.
            holder.DisplayGeneralValues(detail);
            holder.AdjustNullLabels();
            holder.DisplayGTIN(detail.gtin8, detail.gtin13, detail.gtin14);

            return view;
        }

        /// <summary>
        /// Binds all thirteen child TextViews of row_putdocketdetailchild to the holder once, when
        /// the row is first inflated.
        /// </summary>
        private void CreateChildViewHolderControls(ref ChildViewHolder holder, View view)
        {
            holder.PreferredLocationLabel = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_preferredlocLabel);
            holder.PreferredLocationValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_preferredlocLabelValue);
            holder.ProductValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_grnprodLabelValue);
            holder.LicensePlateValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_lpLabelValue);
            holder.QtyValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_qtyLabelValue);
            holder.BatchLabel = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_batchLabel);
            holder.BatchValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_batchLabelValue);
            holder.SerialLabel = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_serialLabel);
            holder.SerialValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_serialLabelValue);
            holder.SSCCLabel = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_ssccLabel);
            holder.SSCCValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_ssccLabelValue);
            holder.GTINLabel = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_gtinLabel);
            holder.GTINValue = view.FindViewById<TextView>(Resource.Id.putdocketdetailchild_gtinLabelValue);
        }
    }
}
