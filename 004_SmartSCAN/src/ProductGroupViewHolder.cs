using Android.Widget;
using System;

namespace SmartSCAN
{
    /// <summary>
    /// Provides a View Holder Pattern for Product Group
    /// </summary>
    public class ProductGroupViewHolder : Java.Lang.Object
    {
        /// <summary>
        /// Product Value Control
        /// </summary>
        public TextView ProductValue { get; set; }

        /// <summary>
        /// Product Quantity
        /// </summary>
        public TextView Quantity { get; set; }

        /// <summary>
        /// Location Label Control
        /// </summary>
        public TextView LocLabel { get; set; }

        /// <summary>
        /// Location Value Control
        /// </summary>
        public TextView LocValue { get; set; }

        /// <summary>
        /// Product Allocation Description
        /// </summary>
        public TextView AllocDescription { get; set; }

        /// <summary>
        /// Put Instructions Label Control
        /// </summary>
        public TextView PutInstructionsLabel { get; set; }

        /// <summary>
        /// Put Instructions Value Control
        /// </summary>
        public TextView PutInstructionsValue { get; set; }
    }
}
