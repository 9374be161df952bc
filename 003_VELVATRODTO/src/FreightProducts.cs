/*
 * Lists freight products under a LastUpdated stamp, where a product may name a parent product.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class FreightProducts
    {
        public long LastUpdated { get; set; }
        public List<FreightProduct> FPS { get; set; }
    }

    public class FreightProduct
    {
        public int FreightProductID { get; set; }
        /// <summary>
        /// Nullable, so a product can have no parent.
        /// </summary>
        public int? ParentFreightProductID { get; set; }
        public string Name { get; set; }
    }
}
