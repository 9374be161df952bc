using System;
using System.Linq;
using Android.Widget;

namespace SmartSCAN
{
    /// <summary>
    /// Provides a View Holder which holds cached View controls
    /// </summary>
    public class ProductViewHolder : Java.Lang.Object
    {
        /// <summary>
        /// User Reference Control
        /// </summary>
        public TextView licenseValue { get; set; }

        /// <summary>
        /// Product Batch Label Control
        /// </summary>
        public TextView batchLabel { get; set; }

        /// <summary>
        /// Product Batch Value Control
        /// </summary>
        public TextView batchValue { get; set; }

        /// <summary>
        /// Product Serial Label Control
        /// </summary>
        public TextView serialLabel { get; set; }

        /// <summary>
        /// Product Serial Value Control
        /// </summary>
        public TextView serialValue { get; set; }

        /// <summary>
        /// Product SSCC Label Control
        /// </summary>
        public TextView ssccLabel { get; set; }

        /// <summary>
        /// Product SSCC Value Control
        /// </summary>
        public TextView ssccValue { get; set; }

        /// <summary>
        /// Product GTIN Label Control
        /// </summary>
        public TextView gtinLabel { get; set; }

        /// <summary>
        /// Product GTIN Value Control
        /// </summary>
        public TextView gtinValue { get; set; }

        /// <summary>
        /// Product Expiry Label Control
        /// </summary>
        public TextView expiryLabel { get; set; }

        /// <summary>
        /// Product Expiry Value Control
        /// </summary>
        public TextView expiryValue { get; set; }

        /// <summary>
        /// Allocation Reserved Value
        /// </summary>
        public TextView ReservedValue { get; set; }

        /// <summary>
        /// Product Attribute Label View
        /// </summary>
        public TextView ProductAttributeLabel { get; set; }

        /// <summary>
        /// Product Attribute Value View
        /// </summary>
        public TextView ProductAttributeValue { get; set; }

        /// <summary>
        /// Product UN Code Label View
        /// </summary>
        public TextView ProductUNCodeLabel { get; set; }

        /// <summary>
        /// Product UN Code Value View
        /// </summary>
        public TextView ProductUNCodeValue { get; set; }

        /// <summary>
        /// User Reference Value
        /// </summary>
        public string License
        {
            // These setters need the matching control to be assigned first, or setting the value
            // throws.
            set { licenseValue.Text = value; }
        }

        /// <summary>
        /// Product Batch Value
        /// </summary>
        public string Batch
        {
            set { batchValue.Text = value; }
        }

        /// <summary>
        /// Product Serial Value
        /// </summary>
        public string Serial
        {
            set { serialValue.Text = value; }
        }

        /// <summary>
        /// Product SSCC Value
        /// </summary>
        public string SSCC
        {
            set { ssccValue.Text = value; }
        }

        /// <summary>
        /// Updates the GTIN Details by removing existing text and then adding new text
        /// </summary>
        /// <param name="gtin8"></param>
        /// <param name="gtin13"></param>
        /// <param name="gtin14"></param>
        public void UpdateGtin(string gtin8, string gtin13, string gtin14)
        {
            //Wipe old values
            gtinLabel.Text = "";
            // Both fields are cleared first so a reused holder does not show the old GTIN when all
            // three inputs are blank.
            gtinValue.Text = "";

            //now append
            if (!string.IsNullOrWhiteSpace(gtin8))
            {
                gtinLabel.Text = string.Concat("GTIN8:");
                gtinValue.Text = string.Concat(gtin8);
            }
            else if (!string.IsNullOrWhiteSpace(gtin13))
            {
                gtinLabel.Text = string.Concat("GTIN13:");
                gtinValue.Text = string.Concat(gtin13);
            }
            else if (!string.IsNullOrWhiteSpace(gtin14))
            {
                gtinLabel.Text = string.Concat("GTIN14:");
                gtinValue.Text = string.Concat(gtin14);
            }
        }
    }
}
