/*
 * Wraps the supplier-product list returned by the supplier-products search.
 */
using Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetSupplierProducts
{
    public class DTSupplierProductCollection : ISupplierProductCollection
    {
        public List<DTSupplierProduct> SupplierProducts { get; set; }
        /// <summary>
        /// The explicit interface member hands back the same List, typed as
        /// IEnumerable&lt;ISupplierProduct&gt;.
        /// </summary>
        IEnumerable<ISupplierProduct> ISupplierProductCollection.SupplierProducts => SupplierProducts;
    }
}
