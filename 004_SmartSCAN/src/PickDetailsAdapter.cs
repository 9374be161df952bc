/*
 * Feeds an Android ExpandableListView whose groups are storage locations and whose children are
 * the pick jobs held in each location. SwapList replaces the data, and the count, id and view
 * callbacks then read that list by group and child position. Selection is kept as the IsPreferred
 * flag on the pick jobs: SetSelectedItem clears the flags, marks one job, optionally scrolls, and
 * redraws. GetGroupView and GetChildView reuse recycled rows through holders kept in each row's
 * Tag. GetChildView binds the job's text first, then SetControlVisibility hides empty label/value
 * pairs and rechains the RelativeLayout Below rules so the visible rows stack without gaps.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SmartSCAN.UIClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    /// <summary>
    /// Class which provides a Grouped view of the Picks breakup for Stock Plan
    /// </summary>
    public class PickDetailsAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// Control the first detail row is placed below
        /// </summary>
        private const int ProductRowAnchorId = Resource.Id.pickExpander_productValue;

        /// <summary>
        /// Supplies the LayoutInflater used to build both group and child rows.
        /// </summary>
        private Activity _context;
        /// <summary>
        /// The list this adapter feeds, used directly to expand groups and to scroll to the
        /// selected job.
        /// </summary>
        private ExpandableListView _parentListView;
        /// <summary>
        /// Groups in display order: a group position indexes this list, and a child position
        /// indexes that group's PickJobs.
        /// </summary>
        private List<UIPickJobsByLocation> _pickAllocationsByLocation;

        /// <summary>
        /// Read on every child bind, so a change only shows once the visible rows are rebound.
        /// </summary>
        public bool HideProductDetails { get; set; }

        public PickDetailsAdapter(Activity context, ExpandableListView parentListView) : base()
        {
            _context = context;
            // Starts empty, so GroupCount returns zero until SwapList supplies data.
            _pickAllocationsByLocation = new List<UIPickJobsByLocation>();
            _parentListView = parentListView;
        }

        /// <summary>
        /// Swap the Data Source
        /// </summary>
        /// <param name="pickAllocationsByLocation"></param>
        public void SwapList(List<UIPickJobsByLocation> pickAllocationsByLocation)
        {
            // The previous list object is emptied in place, so any other code still holding a
            // reference to it also sees it empty.
            if (_pickAllocationsByLocation != null)
                _pickAllocationsByLocation.Clear();

            // Stored by reference, not copied, so later changes the caller makes to this list are
            // what the callbacks read.
            _pickAllocationsByLocation = pickAllocationsByLocation;
            // Makes the list view re-query counts and rebind its visible rows.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Reset Selection
        /// </summary>
        public void ResetSelectedItems()
        {
            foreach (UIPickJobsByLocation location in _pickAllocationsByLocation)
            {
                // ToList takes a snapshot of the currently flagged jobs before their flags are
                // changed; only those jobs are touched.
                foreach (UIPickJob pickJob in location.PickJobs.Where(f => f.IsPreferred).ToList())
                {
                    pickJob.IsPreferred = false;
                }
            }

            // Redraws so no row keeps the selected background.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Select an Item
        /// </summary>
        /// <param name="item">Pick Job to select</param>
        /// <param name="scrollToVisible">Scroll Visible?</param>
        public void SetSelectedItem(UIPickJob item, bool scrollToVisible = true)
        {
            // Clears every flag in the list first, so the only job left flagged is the one marked
            // next.
            ResetSelectedItems();

            // The flag is set on the passed object, while GetChildView reads the flag from the
            // jobs in the list, so the row shows selected when item is that same object.
            item.IsPreferred = true;
            // Counts the pick jobs before the match plus one for each group passed in full.
            // Example: the first group has 2 jobs and the target is the second job of the second
            // group, giving 2, plus 1 for the first group, plus 1 for the second group's first
            // job, so 4.
            int listPosition = 0;
            // Set on an Id match so the outer loop stops as well.
            bool collectionExists = false;

            foreach (UIPickJobsByLocation location in _pickAllocationsByLocation)
            {
                foreach (UIPickJob pickJob in location.PickJobs)
                {
                    if (pickJob.Id == item.Id)
                    {
                        collectionExists = true;
                        break;
                    }
                    if (collectionExists)
                    {
                        break;
                    }
                    listPosition++;
                }

                if (collectionExists)
                {
                    break;
                }

                // One is added for each group finished without a match, so if no job matches,
                // listPosition ends as the total job count plus the group count.
                listPosition++;
            }

            if (scrollToVisible)
            {
                // The arguments are the position, a 5 pixel offset from the top, and the scroll
                // duration in milliseconds, which here equals the position, so farther targets
                // scroll for longer.
                _parentListView.SmoothScrollToPositionFromTop(listPosition, 5, listPosition);
            }
            // Redraws so the new highlight appears even when scrolling is skipped.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Expands all Groups
        /// </summary>
        public void ExpandAllGroups()
        {
            // The count is read once, then each group index from 0 to count minus one is expanded
            // through the list view.
            int cnt = _pickAllocationsByLocation.Count;
            for (int i = 0; i < cnt; i++)
            {
                _parentListView.ExpandGroup(i);
            }
        }

        /// <summary>
        /// Gets the Group Count
        /// </summary>
        public override int GroupCount
        {
            // An empty list gives zero groups, so the list view asks for no group or child views.
            get { return _pickAllocationsByLocation.Count(); }
        }

        /// <summary>
        /// Does it have Stable IDs? e.g. does the id record have the same id for the entire life of the adapter?
        /// </summary>
        public override bool HasStableIds
        {
            // Group ids are positions and child ids are the pick jobs' Id values (see GetGroupId
            // and GetChildId).
            get { return true; }
        }

        /// <summary>
        /// Gets the given child off the array
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <param name="childPosition"></param>
        /// <returns></returns>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Returns the child position wrapped as a Java object rather than the job; callers
            // that need the job use GetPickJob.
            return childPosition;
        }

        /// <summary>
        /// Gets the Child Pick
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <param name="childPosition"></param>
        /// <returns></returns>
        public UIPickJob GetPickJob(int groupPosition, int childPosition)
        {
            // A group or child position outside the lists throws, as with the other position-based
            // lookups here.
            UIPickJobsByLocation location = _pickAllocationsByLocation[groupPosition];
            return location.PickJobs[childPosition];
        }

        /// <summary>
        /// Gets the Child ID
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <param name="childPosition"></param>
        /// <returns></returns>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            UIPickJobsByLocation location = _pickAllocationsByLocation[groupPosition];
            UIPickJob pickJob = location.PickJobs[childPosition];
            // The job's Id, widened to long, is the child id reported to the list view.
            return pickJob.Id;
        }

        /// <summary>
        /// Gets the Child Count
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <returns></returns>
        public override int GetChildrenCount(int groupPosition)
        {
            UIPickJobsByLocation location = _pickAllocationsByLocation[groupPosition];
            // A location with no jobs reports zero children.
            return location.PickJobs.Count();
        }

        /// <summary>
        /// Gets the Group Domain Object by Position
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <returns></returns>
        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            // Returns the location object itself, unlike GetChild, which returns only a position.
            return this._pickAllocationsByLocation[groupPosition];
        }

        /// <summary>
        /// Gets the Group Id from the list position (e.g. group position)
        /// </summary>
        /// <param name="groupPosition">Group Position</param>
        /// <returns></returns>
        public override long GetGroupId(int groupPosition)
        {
            // The id is the position, so a group's id follows its index and changes if SwapList
            // reorders the groups.
            return groupPosition;
        }

        /// <summary>
        /// Is the Child Selectable?
        /// </summary>
        /// <param name="groupPosition"></param>
        /// <param name="childPosition"></param>
        /// <returns></returns>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // Every child row accepts selection, whatever its data.
            return true;
        }

        /// <summary>
        /// Gets an View that displays the given Group
        /// </summary>
        /// <param name="groupPosition">Position of the Group</param>
        /// <param name="isExpanded">Whether the child is expanded</param>
        /// <param name="convertView">Reusable Child View</param>
        /// <param name="parent">The parent view that child view is attached to</param>
        /// <returns></returns>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View row = convertView;
            GroupViewHolder holder = null;

            UIPickJobsByLocation location = _pickAllocationsByLocation[groupPosition];
            // A recycled row is reused only if its Tag holds a GroupViewHolder; otherwise a new
            // row is inflated.
            if (row != null)
                holder = row.Tag as GroupViewHolder;

            if (holder == null)
            {
                holder = new GroupViewHolder();
                // With a null root, the layout's root attributes that depend on a parent are not
                // applied at inflation.
                row = _context.LayoutInflater.Inflate(Resource.Layout.ExpanderGroup, null);

                holder.LocationName = row.FindViewById<TextView>(Resource.Id.expander_storageBin_locValue);
                holder.LocationQty = row.FindViewById<TextView>(Resource.Id.expander_storageBin_qty);
                // Storing the holder on the row lets later reuse skip the FindViewById lookups.
                row.Tag = holder;
            }

            holder.LocationName.Text = location.StorageBinFullName;
            // Shows the number of pick jobs in the location, not a summed quantity.
            holder.LocationQty.Text = location.PickJobs.Count.ToString();

            return row;
        }

        /// <summary>
        /// Gets View for a Child
        /// </summary>
        /// <param name="groupPosition">Position of the Group</param>
        /// <param name="childPosition">Position of the Child</param>
        /// <param name="isLastChild">Whether the child is the last child within the group</param>
        /// <param name="convertView">Reusable Child View</param>
        /// <param name="parent">The parent view that child view is attached to</param>
        /// <returns></returns>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            View row = convertView;
            AdapterViewHolder holder = null;

            UIPickJobsByLocation location = _pickAllocationsByLocation[groupPosition];
            UIPickJob pickJob = location.PickJobs[childPosition];

            // Same reuse rule as the group rows: only a Tag holding an AdapterViewHolder lets the
            // row be reused.
            if (row != null)
                holder = row.Tag as AdapterViewHolder;

            if (holder == null)
            {
                holder = new AdapterViewHolder();
                // The child layout holds every label/value pair; which of them show is decided on
                // each bind below.
                row = _context.LayoutInflater.Inflate(Resource.Layout.PickExpanderChild, null);
                //Populate the Holder Controls
                CreateHolderControls(ref holder, row);
                // Kept on the row so the controls are looked up once per inflated row.
                row.Tag = holder;
            }

            //Display Product or Pallet Content
            if (!HideProductDetails)
            {
                // Visibility is set in both branches on every bind because a recycled row may
                // carry the other state.
                holder.ProductValue.Visibility = Android.Views.ViewStates.Visible;
                // Example: product code A1 with description Box displays as (A1) 'Box'.
                holder.ProductValue.Text = string.Format("({0}) '{1}'", pickJob.ProductCode, pickJob.ProductDescription);
            }
            else
            {
                holder.ProductValue.Visibility = Android.Views.ViewStates.Gone;
            }

            // These texts, including the GTIN text from DisplayGtin, must be set before
            // SetControlVisibility, which decides the GTIN, attribute, UN code and instruction
            // rows from the controls' text rather than from the job.
            holder.LicensePlate.Text = pickJob.LicensePlateNumber;
            holder.Quantity.Text = pickJob.QuantitySummary;
            holder.BatchValue.Text = pickJob.Batch;
            holder.SerialValue.Text = pickJob.Serial;
            holder.SSCCValue.Text = pickJob.Sscc;
            holder.ProductAttributeValue.Text = pickJob.ProductAttribute;
            holder.ProductUNCodeValue.Text = pickJob.DangerousGoodsUNCode;
            // SetControlVisibility hides the GTIN pair when GTINValue is blank after this call.
            holder.DisplayGtin(pickJob);
            holder.PickInstructionsValue.Text = pickJob.PickInstructions;

            //Updated Visibility of Controls for Holder
            this.SetControlVisibility(holder, pickJob);

            if (pickJob.IsPreferred)
            {
                // The preferred job gets the highlight colour.
                row.SetBackgroundResource(Resource.Color.rowselectedstyle);
            }
            else
            {
                // Resource id 0 clears the background, removing a highlight left on a recycled
                // row.
                row.SetBackgroundResource(0);
            }

            //Update Quarantined Details
            HelperFunctions.UpdateQuarantinedIcon(holder.QuarantinedIcon, pickJob.StockQuarantined, pickJob.LocationQuarantined);

            return row;
        }

        /// <summary>
        /// Sets Control Visibility
        /// </summary>
        /// <param name="holder"></param>
        private void SetControlVisibility(AdapterViewHolder holder, UIPickJob pickJob)
        {
            //Batch
            int prevControlId = ProductRowAnchorId;
            // prevControlId, declared above, holds the control that the next visible row is placed
            // Below; it starts at the product row anchor and advances as each row is shown.
            if (string.IsNullOrWhiteSpace(pickJob.Batch))
            {
                holder.BatchLabel.Visibility = Android.Views.ViewStates.Gone;
                holder.BatchValue.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                // The batch row becomes the anchor for the rows that follow.
                prevControlId = holder.BatchLabel.Id;
                holder.BatchLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.BatchValue.Visibility = Android.Views.ViewStates.Visible;
            }

            //Serial
            RelativeLayout.LayoutParams layoutParams;
            if (string.IsNullOrWhiteSpace(pickJob.Serial))
            {
                // A hidden serial leaves prevControlId unchanged.
                holder.SerialLabel.Visibility = Android.Views.ViewStates.Gone;
                holder.SerialValue.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                holder.SerialLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.SerialValue.Visibility = Android.Views.ViewStates.Visible;

                layoutParams = (RelativeLayout.LayoutParams)holder.SerialLabel.LayoutParameters;
                // The serial row always starts under the product row; whether it shares that line
                // with the batch is decided next.
                layoutParams.AddRule(LayoutRules.Below, ProductRowAnchorId);

                if (!string.IsNullOrWhiteSpace(pickJob.Batch))
                {
                    // In portrait with a batch shown, the serial sits right of the batch value
                    // with a 10 pixel margin, and prevControlId stays on the batch label because
                    // both share one line.
                    if (!HelperFunctions.IsLandscape(SmartSCANApp.Instance))
                    {
                        layoutParams.AddRule(LayoutRules.RightOf, holder.BatchValue.Id);
                        layoutParams.LeftMargin = 10;
                    }
                }
                else
                {
                    // With no batch, the serial starts at the left edge and becomes the anchor
                    // itself.
                    layoutParams.LeftMargin = 0;
                    // RemoveRule exists only from API 17 (Jelly Bean MR1); on older versions a
                    // rule is cleared by adding it with anchor 0.
                    if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.JellyBeanMr1)
                    {
                        layoutParams.AddRule(LayoutRules.RightOf, 0);
                    }
                    else
                    {
                        layoutParams.RemoveRule(LayoutRules.RightOf);
                    }
                    // This is the serial label's id, as looked up in CreateHolderControls.
                    prevControlId = Resource.Id.comshipRow_stockCatLabel;
                }
            }

            //SSCC
            if (string.IsNullOrWhiteSpace(pickJob.Sscc))
            {
                // A hidden SSCC leaves prevControlId unchanged, so the next shown row attaches to
                // whatever was last shown.
                holder.SSCCLabel.Visibility = Android.Views.ViewStates.Gone;
                holder.SSCCValue.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                holder.SSCCLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.SSCCValue.Visibility = Android.Views.ViewStates.Visible;

                //Bind to Serial Control
                layoutParams = (RelativeLayout.LayoutParams)holder.SSCCLabel.LayoutParameters;
                // From API 17, Below is removed before being added again, so the anchor
                // from a recycled row does not stay.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.JellyBeanMr1)
                {
                    layoutParams.RemoveRule(LayoutRules.Below);
                }

                layoutParams.AddRule(LayoutRules.Below, prevControlId);

                // Matches the SSCC label's id, so the next visible row goes under the SSCC row.
                prevControlId = Resource.Id.comshipRow_ssccLabel;
            }

            //GTIN
            RelativeLayout.LayoutParams layoutParams2;
            // Tests the text DisplayGtin wrote into the control, not a job field.
            if (string.IsNullOrWhiteSpace(holder.GTINValue.Text))
            {
                holder.GTINLabel.Visibility = Android.Views.ViewStates.Gone;
                holder.GTINValue.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                holder.GTINLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.GTINValue.Visibility = Android.Views.ViewStates.Visible;
                layoutParams2 = (RelativeLayout.LayoutParams)holder.GTINLabel.LayoutParameters;
                layoutParams2.AddRule(LayoutRules.Below, prevControlId);

                // The GTIN label's id, so following rows stack under the GTIN row.
                prevControlId = Resource.Id.comshipRow_gtinLabel;
            }

            //Product Attribute
            RelativeLayout.LayoutParams rowParams;
            if (string.IsNullOrWhiteSpace(holder.ProductAttributeValue.Text))
            {
                // Invisible keeps the row's space in the layout, unlike the Gone used for batch,
                // serial, SSCC, GTIN and instructions.
                holder.ProductAttributeLabel.Visibility = Android.Views.ViewStates.Invisible;
                holder.ProductAttributeValue.Visibility = Android.Views.ViewStates.Invisible;
            }
            else
            {
                holder.ProductAttributeLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.ProductAttributeValue.Visibility = Android.Views.ViewStates.Visible;
                rowParams = (RelativeLayout.LayoutParams)holder.ProductAttributeLabel.LayoutParameters;
                rowParams.AddRule(LayoutRules.Below, prevControlId);

                // The attribute label becomes the anchor for the UN code and instruction rows.
                prevControlId = Resource.Id.productRow_productAttributeLabel;
            }

            //Product UN Code
            if (string.IsNullOrWhiteSpace(holder.ProductUNCodeValue.Text))
            {
                // Also Invisible, so the row keeps its space when blank.
                holder.ProductUNCodeLabel.Visibility = Android.Views.ViewStates.Invisible;
                holder.ProductUNCodeValue.Visibility = Android.Views.ViewStates.Invisible;
            }
            else
            {
                holder.ProductUNCodeLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.ProductUNCodeValue.Visibility = Android.Views.ViewStates.Visible;
                var rowParams3 = (RelativeLayout.LayoutParams)holder.ProductUNCodeLabel.LayoutParameters;
                rowParams3.AddRule(LayoutRules.Below, prevControlId);

                // The anchor here is the UN code value control, not its label.
                prevControlId = Resource.Id.productRow_productUNCodeValue;
            }

            // Instructions are last in the chain, so prevControlId is not advanced. Example: no
            // batch, serial and SSCC set, GTIN, attribute and UN code blank, instructions set: the
            // anchor moves from the product row to the serial label, then to the SSCC label, and
            // the instructions go below the SSCC label.
            if (string.IsNullOrWhiteSpace(holder.PickInstructionsValue.Text))
            {
                holder.PickInstructionsLabel.Visibility = Android.Views.ViewStates.Gone;
                holder.PickInstructionsValue.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                holder.PickInstructionsLabel.Visibility = Android.Views.ViewStates.Visible;
                holder.PickInstructionsValue.Visibility = Android.Views.ViewStates.Visible;
                RelativeLayout.LayoutParams layoutParams3 = (RelativeLayout.LayoutParams)holder.PickInstructionsLabel.LayoutParameters;
                layoutParams3.AddRule(LayoutRules.Below, prevControlId);
            }
        }

        /// <summary>
        /// Creates already-inflated controls and binds them to the Holder
        /// </summary>
        /// <param name="holder"></param>
        /// <param name="view"></param>
        private void CreateHolderControls(ref AdapterViewHolder holder, View view)
        {
            // These ids must stay in step with the ids hard-coded as anchors in
            // SetControlVisibility and with ProductRowAnchorId, which is this ProductValue
            // control.
            holder.ProductValue = view.FindViewById<TextView>(Resource.Id.pickExpander_productValue);
            holder.LicensePlate = view.FindViewById<TextView>(Resource.Id.comshipRow_ourReferenceValue);
            holder.Quantity = view.FindViewById<TextView>(Resource.Id.comshipRow_statusValue);
            holder.BatchLabel = view.FindViewById<TextView>(Resource.Id.productRow_batchLabel);
            holder.BatchValue = view.FindViewById<TextView>(Resource.Id.productRow_batchValue);
            // The serial pair uses the stockCat ids, which SetControlVisibility also uses as the
            // serial anchor.
            holder.SerialLabel = view.FindViewById<TextView>(Resource.Id.comshipRow_stockCatLabel);
            holder.SerialValue = view.FindViewById<TextView>(Resource.Id.comshipRow_stockCatValue);
            holder.SSCCLabel = view.FindViewById<TextView>(Resource.Id.comshipRow_ssccLabel);
            holder.SSCCValue = view.FindViewById<TextView>(Resource.Id.comshipRow_ssccValue);
            holder.GTINLabel = view.FindViewById<TextView>(Resource.Id.comshipRow_gtinLabel);
            holder.GTINValue = view.FindViewById<TextView>(Resource.Id.comshipRow_gtinValue);
            holder.ProductAttributeLabel = view.FindViewById<TextView>(Resource.Id.productRow_productAttributeLabel);
            holder.ProductAttributeValue = view.FindViewById<TextView>(Resource.Id.productRow_productAttributeValue);
            holder.ProductUNCodeLabel = view.FindViewById<TextView>(Resource.Id.productRow_productUNCodeLabel);
            holder.ProductUNCodeValue = view.FindViewById<TextView>(Resource.Id.productRow_productUNCodeValue);
            holder.PickInstructionsLabel = view.FindViewById<TextView>(Resource.Id.productRow_pickInstructionsLabel);
            holder.PickInstructionsValue = view.FindViewById<TextView>(Resource.Id.productRow_pickInstructionsValue);
            // Updated on each bind through HelperFunctions.UpdateQuarantinedIcon from the stock
            // and location quarantine flags.
            holder.QuarantinedIcon = view.FindViewById<ImageView>(Resource.Id.productRow_quarantinedIcon);
        }

        /// <summary>
        /// Class for the Group View Holder
        /// </summary>
        private class GroupViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// The holder derives from Java.Lang.Object so it can be stored in a row's Tag; these
            /// controls are found once at inflation and rewritten on each GetGroupView.
            /// </summary>
            public TextView LocationName { get; set; }
            /// <summary>
            /// Shows the location's job count as text.
            /// </summary>
            public TextView LocationQty { get; set; }
        }
    }
}
