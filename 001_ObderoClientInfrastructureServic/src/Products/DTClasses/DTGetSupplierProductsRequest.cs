/*
 * Request body that ProductService posts to the supplier-products search, carrying the three id
 * filters.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses
{
    public class DTGetSupplierProductsRequest
    {
        public IEnumerable<int> MasterProductIds { get; set; }
        public IEnumerable<int> WarehouseIds { get; set; }
        /// <summary>
        /// Optional filter; left null when the caller passes none.
        /// </summary>
        public IEnumerable<int> SupplierIds { get; set; }
    }
}
