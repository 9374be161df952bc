/*
 * Describes a product line to put away together with its child items, and builds a readable
 * quantity summary from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOPutProductItem
    {
        public int? AllocatedStorageBinId { get; set; }
        public string AllocatedStorageBinFullName { get; set; }
        public int ProductId { get; set; }
        public string ProductDescription { get; set; }
        public string ProductCode { get; set; }
        public string PreferredStorageBinFullName { get; set; }
        public int HandlingProductUomId { get; set; }
        public int PickPutProductUomId { get; set; }
        public string PickPutUomQuantityString { get; set; }
        public string HandlingUomName { get; set; }
        public string PutInstructions { get; set; }
        public string Serial { get; set; }
        public bool IsSerialControlled { get; set; }

        /// <summary>
        /// Rebuilt on every read from the ChildItems count, HandlingUomName and, when the pick/put
        /// UOM differs from the handling UOM, PickPutUomQuantityString. For example, with 3
        /// children, "Carton", ids 5 and 7, and "12 Each", it gives "3 x Cartons each with 12
        /// Each"; with 1 child and equal ids it gives "1 x Carton". It needs ChildItems to be
        /// non-null.
        /// </summary>
        public string QuantitySummary
        {
            get
            {
                // The plural "s" is dropped only for a count of exactly 1, so 0 children read "0 x
                // Cartons".
                string o = string.Format("{0} x {1}{2}", ChildItems.Count, HandlingUomName, ((ChildItems.Count == 1) ? "" : "s"));
                if (PickPutProductUomId != HandlingProductUomId)
                {
                    o += " each with " + PickPutUomQuantityString;
                }
                return o;
            }
        }

        /// <summary>
        /// Json.NET skips QuantityKey when it serializes or deserializes.
        /// </summary>
        [JsonIgnore]
        public string QuantityKey { get; set; }
        /// <summary>
        /// Starts as an empty list, so QuantitySummary works on a fresh instance.
        /// </summary>
        public List<DTOPutChildItem> ChildItems { get; set; } = new List<DTOPutChildItem>();
    }
}
