/*
 * Shows products to put away as an expandable list: each group is a product with its allocated
 * bin, preferred bin, quantity and put instructions, and each child is one stock item under it
 * with licence plate, batch, serial, SSCC, GTIN and expiry. SwapList replaces the whole list and
 * triggers a redraw; the adapter starts with an empty list so the counts work before the first
 * swap. Group and child rows are recycled through view holders kept in each view's Tag, so every
 * optional field has its visibility set both ways on each bind. Child rows are laid out in a
 * RelativeLayout whose rules are rebuilt per bind, so that each visible field sits below the
 * lowest field shown above it.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.WebAPI.DTO.SmartSCAN.WMS;

namespace SmartSCAN
{
    public class PutProductsAdapater : BaseExpandableListAdapter
    {
        Context _context;
        /// <summary>
        /// Holds the caller's list by reference after SwapList; Dispose clears it and every
        /// product's ChildItems in place.
        /// </summary>
        List<DTOPutProductItem> _products;
        public PutProductsAdapater(Context context)
        {
            _context = context;
            _products = new List<DTOPutProductItem>();
        }
        /// <summary>
        /// Empties and nulls each product's child list and then the product list itself, which also
        /// empties the list the caller handed to SwapList.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _context = null;
            if (_products != null)
            {
                foreach (var docketProduct in _products)
                {
                    if (docketProduct.ChildItems != null)
                    {
                        docketProduct.ChildItems.Clear();
                        docketProduct.ChildItems = null;
                    }
                }
                _products.Clear();
                _products = null;
            }
        }

        /// <summary>
        /// Replaces the list without copying and notifies the list view so groups and children are
        /// re-read.
        /// </summary>
        public void SwapList(List<DTOPutProductItem> docketProducts)
        {
            _products = docketProducts;
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// Expects every product to have a non-null ChildItems list.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            return _products[groupPosition].ChildItems.Count;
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

        public override int GroupCount => _products.Count;

        public override bool HasStableIds => false;

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            DTOPutProductItem item = _products[groupPosition];

            //Check if the view already exists to prevent lag with recyling views.
            View v = convertView ?? null;
            ProductGroupViewHolder holder = v?.Tag as ProductGroupViewHolder;
            if (holder == null)
            {
                holder = new ProductGroupViewHolder();
                var inflater = _context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

                v = inflater.Inflate(Resource.Layout.ExpandableListItem_PutProductGroup, null);
                holder.AllocDescription = v.FindViewById<TextView>(Resource.Id.txtAllocation);
                holder.ProductValue = v.FindViewById<TextView>(Resource.Id.txtProduct);
                holder.Quantity = v.FindViewById<TextView>(Resource.Id.txtQuantity);
                holder.LocLabel = v.FindViewById<TextView>(Resource.Id.txtLocationLabel);
                holder.LocValue = v.FindViewById<TextView>(Resource.Id.txtLocationValue);
                holder.PutInstructionsLabel = v.FindViewById<TextView>(Resource.Id.txtPutInstructionsLabel);
                holder.PutInstructionsValue = v.FindViewById<TextView>(Resource.Id.txtPutInstructionsValue);
                v.Tag = holder;
            }


            // Only a null bin name falls back to "Not Allocated"; an empty string is shown as
            // empty.
            holder.AllocDescription.Text = item.AllocatedStorageBinFullName ?? "Not Allocated";
            holder.Quantity.Text = item.QuantitySummary;
            holder.ProductValue.Text = item.ProductDescription;
            holder.LocValue.Text = item.PreferredStorageBinFullName;

            // The preferred bin text is always written, and only its visibility depends on whether
            // it is blank; both states are set because a recycled view keeps the last one.
            if (string.IsNullOrWhiteSpace(item.PreferredStorageBinFullName))
            {
                holder.LocLabel.Visibility = ViewStates.Gone;
                holder.LocValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.LocLabel.Visibility = ViewStates.Visible;
                holder.LocValue.Visibility = ViewStates.Visible;
            }

            // Instructions text is written only when shown, so a hidden row may still hold an
            // earlier product's text.
            if (string.IsNullOrWhiteSpace(item.PutInstructions))
            {
                holder.PutInstructionsLabel.Visibility = ViewStates.Gone;
                holder.PutInstructionsValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.PutInstructionsValue.Text = item.PutInstructions;
                holder.PutInstructionsLabel.Visibility = ViewStates.Visible;
                holder.PutInstructionsValue.Visibility = ViewStates.Visible;
            }

            return v;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            DTOPutChildItem item = _products[groupPosition].ChildItems[childPosition];

            // Same reuse rule as the group view, keyed on ProductViewHolder.
            View v = convertView ?? null;
            ProductViewHolder holder = v?.Tag as ProductViewHolder;
            if (holder == null)
            {
                holder = new ProductViewHolder();
                var inflater = _context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

                v = inflater.Inflate(Resource.Layout.ExpandableListItem_PutProductChild, null);
                holder.licenseValue = v.FindViewById<TextView>(Resource.Id.txtLicensePlateValue);
                holder.batchLabel = v.FindViewById<TextView>(Resource.Id.batchLabel);
                holder.batchValue = v.FindViewById<TextView>(Resource.Id.txtBatchValue);
                holder.serialLabel = v.FindViewById<TextView>(Resource.Id.serialLabel);
                holder.serialValue = v.FindViewById<TextView>(Resource.Id.txtSerialValue);
                holder.ssccLabel = v.FindViewById<TextView>(Resource.Id.ssccLabel);
                holder.ssccValue = v.FindViewById<TextView>(Resource.Id.txtSSCCValue);
                holder.gtinLabel = v.FindViewById<TextView>(Resource.Id.gtinLabel);
                holder.gtinValue = v.FindViewById<TextView>(Resource.Id.gtinValue);
                holder.expiryLabel = v.FindViewById<TextView>(Resource.Id.txtProductExpiryLabel);
                holder.expiryValue = v.FindViewById<TextView>(Resource.Id.txtProductExpiryValue);
                holder.ReservedValue = v.FindViewById<TextView>(Resource.Id.txtReservedValue);
                holder.ProductAttributeLabel = v.FindViewById<TextView>(Resource.Id.txtProductAttributeLabel);
                holder.ProductAttributeValue = v.FindViewById<TextView>(Resource.Id.txtProductAttributeValue);
                holder.ProductUNCodeLabel = v.FindViewById<TextView>(Resource.Id.txtProductUNCodeLabel);
                holder.ProductUNCodeValue = v.FindViewById<TextView>(Resource.Id.txtProductUNCodeValue);

                //No longer needed.
                holder.ReservedValue.Visibility = ViewStates.Gone;
                v.FindViewById<TextView>(Resource.Id.txtReservedLabel).Visibility = ViewStates.Gone;

                v.Tag = holder;
            }

            //Set Holder Values
            holder.License = item.LicensePlateNumber;
            holder.Batch = item.Batch;
            holder.Serial = item.Serial;
            holder.SSCC = item.Sscc;
            holder.UpdateGtin(item.Gtin8, item.Gtin13, item.Gtin14);

            // Tracks the ID of the lowest row shown so far, so each later row can be anchored
            // below it; it starts at the licence plate value.
            int lastID = Resource.Id.txtLicensePlateValue;

            //Batch
            if (string.IsNullOrEmpty(item.Batch))
            {
                holder.batchLabel.Visibility = ViewStates.Gone;
                holder.batchValue.Visibility = ViewStates.Gone;
            }
            else
            {
                lastID = Resource.Id.batchLabel;
                holder.batchLabel.Visibility = ViewStates.Visible;
                holder.batchValue.Visibility = ViewStates.Visible;
            }

            // Serial (Below License Plate)
            if (string.IsNullOrWhiteSpace(item.Serial))
            {
                holder.serialLabel.Visibility = ViewStates.Gone;
                holder.serialValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.serialLabel.Visibility = ViewStates.Visible;
                holder.serialValue.Visibility = ViewStates.Visible;
                var serialLabelLayoutParams = (RelativeLayout.LayoutParams)holder.serialLabel.LayoutParameters;
                // Serial always sits below the licence plate. With a batch it goes to the right of
                // the batch value with a 10 margin, and lastID stays on the batch label because
                // both share one line.
                serialLabelLayoutParams.AddRule(LayoutRules.Below, holder.licenseValue.Id);
                if (!string.IsNullOrWhiteSpace(item.Batch))
                {
                    serialLabelLayoutParams.AddRule(LayoutRules.RightOf, holder.batchValue.Id);
                    serialLabelLayoutParams.LeftMargin = 10;
                }
                else
                {
                    // Without a batch the serial moves to the left edge and takes over as lastID.
                    // The RightOf rule left by a recycled row is cleared, using anchor 0 before
                    // API 17 and RemoveRule from API 17 on.
                    serialLabelLayoutParams.LeftMargin = 0;
                    if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr1)
                        serialLabelLayoutParams.AddRule(LayoutRules.RightOf, 0);
                    else
                        serialLabelLayoutParams.RemoveRule(LayoutRules.RightOf);
                    lastID = holder.serialLabel.Id;
                }
            }

            // SSCC (Below Batch or Serial)
            if (string.IsNullOrEmpty(item.Sscc))
            {
                holder.ssccLabel.Visibility = ViewStates.Gone;
                holder.ssccValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.ssccLabel.Visibility = ViewStates.Visible;
                holder.ssccValue.Visibility = ViewStates.Visible;
                var ssccLabelLayoutParams = (RelativeLayout.LayoutParams)holder.ssccLabel.LayoutParameters;
                // This runs only on API 17 or later, where RemoveRule is available.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
                    ssccLabelLayoutParams.RemoveRule(LayoutRules.Below);
                // SSCC goes below whichever row lastID names: with no batch and a serial it sits
                // below the serial label, and with a batch it sits below the batch label.
                ssccLabelLayoutParams.AddRule(LayoutRules.Below, lastID);
                lastID = Resource.Id.ssccLabel;
            }

            //GTIN (Product Code) - (Below SSCC)
            if (string.IsNullOrWhiteSpace(holder.gtinValue.Text))
            {
                holder.gtinLabel.Visibility = ViewStates.Gone;
                holder.gtinValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.gtinLabel.Visibility = ViewStates.Visible;
                holder.gtinValue.Visibility = ViewStates.Visible;
                var gtinLabelLayoutParams = (RelativeLayout.LayoutParams)holder.gtinLabel.LayoutParameters;
                // GTIN is placed below the SSCC, serial, batch or licence plate, whichever was
                // last shown.
                gtinLabelLayoutParams.AddRule(LayoutRules.Below, lastID);
                lastID = holder.gtinLabel.Id;
            }

            //Expiry - (Below "Product Code")
            if (string.IsNullOrWhiteSpace(item.Expiry))
            {
                holder.expiryLabel.Visibility = ViewStates.Gone;
                holder.expiryValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.expiryLabel.Visibility = ViewStates.Visible;
                holder.expiryValue.Visibility = ViewStates.Visible;
                // The label is built from the item's date type plus a colon, so it names whatever
                // kind of date the item carries.
                holder.expiryLabel.Text = item.DateType + ":";
                holder.expiryValue.Text = item.Expiry;

                //Enforce the layout as it might have been changed from elsewhere due to recycling
                var expiryLabelLayoutParams = (RelativeLayout.LayoutParams)holder.expiryLabel.LayoutParameters;
                // Re-applied on every bind because lastID changes with the fields shown, and a
                // recycled view keeps its previous rule.
                expiryLabelLayoutParams.AddRule(LayoutRules.Below, lastID);
            }
            return v;
        }
    }
}
