/*
 * Renders a list of UIAvailableStock items as rows inflated from the AvailableStockItem layout.
 * AdapterViewHolder keeps the row's views and is stored in the row's Tag, so a recycled row skips
 * the FindViewById lookups. GetView first writes the texts, then DisplayGtin picks one GTIN, and
 * last UpdateLayoutVisibility hides empty fields and anchors the remaining RelativeLayout labels
 * one below another. This order matters because UpdateLayoutVisibility reads GTINValue.Text, which
 * DisplayGtin has just set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.ErpShared.Enums.Inventory.Product;
using SmartSCAN.Misc;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    /// <summary>
    /// Derives from Java.Lang.Object so an instance can be stored in an Android View's Tag. Each
    /// property stays null until a caller looks up the view. AvailableStockAdapter fills only the
    /// product, license, quantity, batch, serial, SSCC, GTIN, expiry, location and quarantine
    /// views.
    /// </summary>
    public class AdapterViewHolder : Java.Lang.Object
    {
        public TextView ProductValue { get; set; }
        public TextView LicensePlate { get; set; }
        public TextView Quantity { get; set; }

        public TextView BatchLabel { get; set; }
        public TextView BatchValue { get; set; }

        public TextView SerialLabel { get; set; }
        public TextView SerialValue { get; set; }

        public TextView SSCCLabel { get; set; }
        public TextView SSCCValue { get; set; }

        public TextView GTINLabel { get; set; }
        public TextView GTINValue { get; set; }

        public TextView ExpiryLabel { get; set; }
        public TextView ExpiryValue { get; set; }

        public TextView LocationValue { get; set; }
        public TextView LocationLabel { get; set; }

        public TextView PickInstructionsLabel { get; set; }
        public TextView PickInstructionsValue { get; set; }

        public TextView ProductAttributeLabel { get; set; }
        public TextView ProductAttributeValue { get; set; }

        public TextView ProductUNCodeLabel { get; set; }
        public TextView ProductUNCodeValue { get; set; }

        public ImageView QuarantinedIcon { get; set; }

        /// <summary>
        /// Shows the first non-blank of gtin8, gtin13 and gtin14, in that order, and names the kind
        /// in the label. For example, a blank gtin8 and a gtin13 of "5012345678900" show "GTIN13:"
        /// with that number. The views are made visible and the text reset first, so a recycled row
        /// shows neither an old GTIN nor an old hidden state. When all three are blank, both views
        /// are Gone and the text stays "".
        /// </summary>
        void DisplayGTIN(string gtin8, string gtin13, string gtin14)
        {
            GTINLabel.Visibility = ViewStates.Visible;
            GTINValue.Visibility = ViewStates.Visible;
            GTINValue.Text = "";
            if (!string.IsNullOrWhiteSpace(gtin8))
            {
                GTINLabel.Text = "GTIN8:";
                GTINValue.Text = gtin8;
            }
            else if (!string.IsNullOrWhiteSpace(gtin13))
            {
                GTINLabel.Text = "GTIN13:";
                GTINValue.Text = gtin13;
            }
            else if (!string.IsNullOrWhiteSpace(gtin14))
            {
                GTINLabel.Text = "GTIN14:";
                GTINValue.Text = gtin14;

            }
            else
            {
                GTINLabel.Visibility = ViewStates.Gone;
                GTINValue.Visibility = ViewStates.Gone;

            }
        }

        /// <summary>
        /// Each overload only maps its source type's three GTIN fields onto DisplayGTIN.
        /// </summary>
        public void DisplayGtin(DTDetailedStockOnHand detail)
        {
            DisplayGTIN(detail.Product.Gtin8, detail.Product.Gtin13, detail.Product.Gtin14);
        }

        public void DisplayGtin(VELVATRO.DTO.SmartSCAN.WMS.DTOJobDetail detail)
        {
            DisplayGTIN(detail.gtin8, detail.gtin13, detail.gtin14);
        }

        public void DisplayGtin(UIPickJob pickJob)
        {
            DisplayGTIN(pickJob.ProductGtin8, pickJob.ProductGtin13, pickJob.ProductGtin14);
        }

        public void DisplayGtin(UIAvailableStock detail)
        {
            DisplayGTIN(detail.ProductGtin8, detail.ProductGtin13, detail.ProductGtin14);
        }
    }


    public class AvailableStockAdapter : BaseAdapter<UIAvailableStock>
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy, so Dispose clearing it also empties the
        /// caller's list.
        /// </summary>
        private List<UIAvailableStock> _list;
        private Activity _context;

        public AvailableStockAdapter(Activity context, List<UIAvailableStock> list)
        {
            _list = list;
            _context = context;
        }

        /// <summary>
        /// Because this uses new rather than override, it runs only when called through an
        /// AvailableStockAdapter reference. It nulls _context, so the adapter must not inflate rows
        /// afterwards.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _context = null;
            _list?.Clear();
        }

        public List<UIAvailableStock> AvailableStockList => _list;

        public override long GetItemId(int position)
        {
            // The row id is the product id, so two stock rows for the same product report the same
            // id.
            return _list[position].ProductId;
        }

        public override UIAvailableStock this[int position] => _list[position];

        // Gets the count of items in the list
        public override int Count => _list.Count();

        // Gets the view of the item in the given position
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var row = convertView;
            // The holder is null when there is no recycled row or the row's Tag holds something
            // else; a fresh row is then inflated.
            var holder = (row?.Tag as AdapterViewHolder) ?? null;

            var item = _list[position];

            if (holder == null)
            {
                holder = new AdapterViewHolder();

                row = _context.LayoutInflater.Inflate(Resource.Layout.AvailableStockItem, null);

                holder.LicensePlate = row.FindViewById<TextView>(Resource.Id.licenseValue);
                holder.Quantity = row.FindViewById<TextView>(Resource.Id.qtyValue);

                holder.BatchLabel = row.FindViewById<TextView>(Resource.Id.batchLabel);
                holder.BatchValue = row.FindViewById<TextView>(Resource.Id.batchValue);

                holder.SerialLabel = row.FindViewById<TextView>(Resource.Id.serialLabel);
                holder.SerialValue = row.FindViewById<TextView>(Resource.Id.serialValue);

                holder.SSCCLabel = row.FindViewById<TextView>(Resource.Id.ssccLabel);
                holder.SSCCValue = row.FindViewById<TextView>(Resource.Id.ssccValue);

                holder.GTINLabel = row.FindViewById<TextView>(Resource.Id.gtinLabel);
                holder.GTINValue = row.FindViewById<TextView>(Resource.Id.gtinValue);

                holder.ExpiryLabel = row.FindViewById<TextView>(Resource.Id.dateLabel);
                holder.ExpiryValue = row.FindViewById<TextView>(Resource.Id.dateValue);

                holder.ProductValue = row.FindViewById<TextView>(Resource.Id.productValue);

                holder.LocationLabel = row.FindViewById<TextView>(Resource.Id.locationLabel);
                holder.LocationValue = row.FindViewById<TextView>(Resource.Id.locationValue);
                holder.QuarantinedIcon = row.FindViewById<ImageView>(Resource.Id.quarantinedIcon);
                // Storing the holder in the Tag lets the next GetView call that gets this row
                // reuse the lookups above.
                row.Tag = holder;
            }

            // For example, a code of "A12" and a description of "Widget" give "(A12) Widget".
            holder.ProductValue.Text = $"({item.ProductCode}) {item.ProductDescription}";
            holder.LicensePlate.Text = item.LicensePlateNumber;
            holder.Quantity.Text = item.QuantitySummary;
            holder.BatchValue.Text = item.Batch;
            holder.SerialValue.Text = item.Serial;
            holder.SSCCValue.Text = item.Sscc;
            // Only requirement types above None get a label, such as the short name followed by
            // ":". Otherwise the label is cleared, so a recycled row keeps no stale label.
            if (item.DateRequirementType > DateRequirementType.None)
            {
                holder.ExpiryLabel.Text = item.DateRequirementType.ShortName() + ":";
            }
            else
            {
                holder.ExpiryLabel.Text = "";
            }

            holder.ExpiryValue.Text = item.DateRequirement?.ToShortDateString();
            holder.LocationValue.Text = item.StorageBinFullName;
            // Must run before UpdateLayoutVisibility, which decides GTIN visibility from the text
            // written here.
            holder.DisplayGtin(item);
            HelperFunctions.UpdateQuarantinedIcon(holder.QuarantinedIcon, item.StockQuarantined, item.LocationQuarantined);

            UpdateLayoutVisibility(holder, item);
            return row;
        }

        /// <summary>
        /// Goes through batch, serial, SSCC and GTIN from top to bottom. lastView holds the id that
        /// the next visible label is placed below. Rules added to a recycled row's LayoutParams
        /// stay there, so each visible branch sets its anchors again.
        /// </summary>
        private void UpdateLayoutVisibility(AdapterViewHolder holder, UIAvailableStock detail)
        {
            // Assume last row is the Location (both label and location). Why? It works for this apps. No lateral values.
            var lastView = holder.LocationLabel.Id;

            // Adjust row visibility and position
            if (string.IsNullOrWhiteSpace(detail.Batch))
            {
                // With no batch, lastView stays on LocationLabel.
                holder.BatchLabel.Visibility = ViewStates.Gone;
                holder.BatchValue.Visibility = ViewStates.Gone;
            }
            else
            {
                lastView = holder.BatchLabel.Id;
                holder.BatchLabel.Visibility = ViewStates.Visible;
                holder.BatchValue.Visibility = ViewStates.Visible;
            }

            if (string.IsNullOrWhiteSpace(detail.Serial))
            {
                holder.SerialLabel.Visibility = ViewStates.Gone;
                holder.SerialValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.SerialLabel.Visibility = ViewStates.Visible;
                holder.SerialValue.Visibility = ViewStates.Visible;
                var paramLabel = (RelativeLayout.LayoutParams)holder.SerialLabel.LayoutParameters;

                // If there is a batch, the serial goes on the batch line in portrait: right of
                // BatchValue, below LocationLabel, with a margin of 10. lastView then stays on
                // BatchLabel. In landscape no rules are changed here.
                if (!string.IsNullOrWhiteSpace(detail.Batch))
                {
                    if (!HelperFunctions.IsLandscape(SmartSCANApp.Instance))
                    {
                        paramLabel.AddRule(LayoutRules.RightOf, holder.BatchValue.Id);
                        paramLabel.AddRule(LayoutRules.Below, holder.LocationLabel.Id);
                        paramLabel.LeftMargin = 10;
                    }
                }
                else
                {
                    // With no batch, the serial moves into the batch slot below lastView
                    // (LocationLabel) and its RightOf anchor is cleared. RemoveRule exists only
                    // from API 17, so older versions clear the rule by adding it with anchor 0.
                    paramLabel.AddRule(LayoutRules.Below, lastView);
                    paramLabel.LeftMargin = 0;
                    if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr1)
                        paramLabel.AddRule(LayoutRules.RightOf, 0);
                    else
                        paramLabel.RemoveRule(LayoutRules.RightOf);

                    lastView = holder.SerialLabel.Id;
                }
            }

            // Uses IsNullOrEmpty, unlike the other fields, so an SSCC made only of whitespace is
            // still shown.
            if (string.IsNullOrEmpty(detail.Sscc))
            {
                holder.SSCCLabel.Visibility = ViewStates.Gone;
                holder.SSCCValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.SSCCLabel.Visibility = ViewStates.Visible;
                holder.SSCCValue.Visibility = ViewStates.Visible;

                var paramLabel = (RelativeLayout.LayoutParams)holder.SSCCLabel.LayoutParameters;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
                {
                    // Clears the old Below anchor on API 17 and later before setting the new one.
                    paramLabel.RemoveRule(LayoutRules.Below);
                }
                paramLabel.AddRule(LayoutRules.Below, lastView);
                lastView = Resource.Id.ssccLabel;
            }

            if (string.IsNullOrWhiteSpace(holder.GTINValue.Text))
            {
                holder.GTINLabel.Visibility = ViewStates.Gone;
                holder.GTINValue.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.GTINLabel.Visibility = ViewStates.Visible;
                holder.GTINValue.Visibility = ViewStates.Visible;

                var paramLabel = (RelativeLayout.LayoutParams)holder.GTINLabel.LayoutParameters;
                // Example: no batch, serial "S1" and SSCC "X" place the serial below
                // LocationLabel, the SSCC below SerialLabel and the GTIN below SSCCLabel.
                paramLabel.AddRule(LayoutRules.Below, lastView);
                lastView = holder.GTINLabel.Id;
            }
        }
    }
}
