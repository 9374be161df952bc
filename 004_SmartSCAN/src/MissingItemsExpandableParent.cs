/*
 * Feeds an expandable list with one group per consignment that has missing items, and one child
 * per missing item. Setting ConsignmentMissingItemsList stores the list and works out once whether
 * any consignment carries a sender name; that flag then picks the detailed or plain layout for
 * every group and child. Each child comes from MissingItemDetails when that is set, or from the
 * plain MissingItems strings otherwise, and the child count follows the same order of preference.
 * Group and child views are inflated fresh on every call, so hiding a section never has to be
 * undone for a later row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO;
using Obdero.WebAPI.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    public class MissingItemsExpandableParent : BaseExpandableListAdapter
    {
        private Context _context;
        private ExpandableListView _parentListView;
        private List<ConsignmentMissingItems> _consignmentMissingItems;
        /// <summary>
        /// True when at least one consignment has a non-blank SenderName; it is computed in the
        /// list setter and reset when the list is cleared.
        /// </summary>
        private bool _extraDetailsProvided;

        public MissingItemsExpandableParent(Context context, ExpandableListView parentListView)
        {
            _context = context;
            _parentListView = parentListView;
        }

        public List<ConsignmentMissingItems> ConsignmentMissingItemsList
        {
            set {
                _consignmentMissingItems = value;
                // A null list gives false, so GroupCount then reports 0 and no view is built.
                _extraDetailsProvided = _consignmentMissingItems?.Any(cmi => !string.IsNullOrWhiteSpace(cmi.SenderName)) ?? false;
            }
        }

        /// <summary>
        /// Empties the stored list in place, so the caller's list is emptied too, then asks the
        /// list view to redraw.
        /// </summary>
        public void ClearConsignmentList()
        {
            if (_consignmentMissingItems != null)
            {
                _consignmentMissingItems.Clear();
                NotifyDataSetChanged();
                _extraDetailsProvided = false;
            }
        }

        public override int GroupCount
        {
            get
            {
                if (_consignmentMissingItems == null) return 0;
                return _consignmentMissingItems.Count;
            }
        }

        public override bool HasStableIds
        {
            get
            {
                return false;
            }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// Prefers the count of MissingItemDetails, falls back to the count of MissingItems, and
        /// gives 0 when both are null or no list is set. A group with 3 details and 5 plain items
        /// reports 3.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            return _consignmentMissingItems?[groupPosition].MissingItemDetails?.Count() ?? _consignmentMissingItems?[groupPosition].MissingItems?.Count ?? 0;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            convertView = inflater.Inflate(Resource.Layout.ExpandableListChild_MissingItems, null);
            convertView.SetMinimumWidth(parent.Width);
            
            // When the flag is set but this group has no details, the else branch reads
            // MissingItems[childPosition], matching the plain count above.
            if (_extraDetailsProvided && _consignmentMissingItems[groupPosition].MissingItemDetails != null)
            {
                // Detailed rows need MissingItemDetails. A group with only plain items uses the
                // plain layout below, matching the plain items that GetChildrenCount counted.
                var details = _consignmentMissingItems[groupPosition].MissingItemDetails.ElementAt(childPosition);
                convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems).Text = details.Barcode;

                var productGroupName = FormatProductGroupAndName(details.ProductGroupName, details.ProductName);
                if (string.IsNullOrWhiteSpace(productGroupName))
                    convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems_ProductName).Visibility = ViewStates.Gone;
                else
                    convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems_ProductName).Text = productGroupName;

                // A barcode that parses as a 32-bit integer hides both the last dock and pallet
                // number rows, whatever those fields hold.
                if (Int32.TryParse(details.Barcode, out var intResult))
                {
                    convertView.FindViewById<LinearLayout>(Resource.Id.lnrListChild_MissingItems_LastDock).Visibility = ViewStates.Gone;
                    convertView.FindViewById<LinearLayout>(Resource.Id.lnrListChild_MissingItems_PalletNumber).Visibility = ViewStates.Gone;
                }
                else
                {
                    // Each optional row is hidden when its value is blank, and filled in
                    // otherwise.
                    if (string.IsNullOrWhiteSpace(details.LastDockLocation))
                        convertView.FindViewById<LinearLayout>(Resource.Id.lnrListChild_MissingItems_LastDock).Visibility = ViewStates.Gone;
                    else
                        convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems_LastDock).Text = details.LastDockLocation;

                    if (string.IsNullOrWhiteSpace(details.PalletNumber))
                        convertView.FindViewById<LinearLayout>(Resource.Id.lnrListChild_MissingItems_PalletNumber).Visibility = ViewStates.Gone;
                    else
                        convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems_PalletNumber).Text = details.PalletNumber;
                }
            }
            else
            {
                // Plain rows show only the item string and hide the sender address block.
                convertView.FindViewById<TextView>(Resource.Id.txtListChild_MissingItems).Text = _consignmentMissingItems[groupPosition].MissingItems[childPosition];
                convertView.FindViewById<LinearLayout>(Resource.Id.lnrListChildMissingItems_SenderAddress).Visibility = ViewStates.Gone;
            }
            
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var dtConsignment = _consignmentMissingItems[groupPosition];
            var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            convertView = inflater.Inflate(Resource.Layout.ExpandableListParent_MissingItems, null);
            convertView.FindViewById<TextView>(Resource.Id.txtListParent_MissingItems_ConsignmentNumber).Text = dtConsignment.ConNo;

            if (_extraDetailsProvided)
            {
                // With sender details on, the sender name is always written, even if blank for
                // this consignment, while the receiver row is hidden when its name is blank.
                convertView.FindViewById<TextView>(Resource.Id.txtListParent_MissingItems_SenderAddress).Text = dtConsignment.SenderName;

                if (string.IsNullOrWhiteSpace(dtConsignment.ReceiverName))
                    convertView.FindViewById<LinearLayout>(Resource.Id.lnrListParent_MissingItems_ReceiverAddress).Visibility = ViewStates.Gone;
                else
                    convertView.FindViewById<TextView>(Resource.Id.txtListParent_MissingItems_ReceiverAddress).Text = dtConsignment.ReceiverName;
            }
            else
            {
                convertView.FindViewById<LinearLayout>(Resource.Id.lnrListParent_MissingItems_Sender).Visibility = ViewStates.Gone;
                convertView.FindViewById<LinearLayout>(Resource.Id.lnrListParent_MissingItems_ReceiverAddress).Visibility = ViewStates.Gone;
            }
            // Counts missing items with the same preference as GetChildrenCount, so the header
            // agrees with the number of children.
            var missingItemCount = (dtConsignment.MissingItemDetails?.Count() ?? dtConsignment.MissingItems?.Count ?? 0);
            // Uses ScannedItemCount when present, otherwise total minus missing; with 10 items, 3
            // missing and no scanned count the text is "(7 of 10)".
            var matchedItemSummary = $"({dtConsignment.ScannedItemCount ?? (dtConsignment.TotalItems - missingItemCount)} of {dtConsignment.TotalItems})";
            convertView.FindViewById<TextView>(Resource.Id.txtListParent_MissingItems_MatchedMissingCount).Text = matchedItemSummary;

            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// Joins group and name with " - " when both are non-blank, or returns whichever one is
        /// non-blank; "Tools" and "Hammer" give "Tools - Hammer".
        /// </summary>
        private string FormatProductGroupAndName(string productGroup, string productName)
        {
            if (string.IsNullOrWhiteSpace(productGroup))
                return productName;
            if (string.IsNullOrWhiteSpace(productName))
                return productGroup;
            return productGroup + " - " + productName;
        }
    }
}
