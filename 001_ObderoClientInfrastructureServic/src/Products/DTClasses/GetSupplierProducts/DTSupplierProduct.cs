/*
 * One supplier's listing of a master product, with code, supplier, prices and flags;
 * GetSupplierProductsAsync receives these inside DTSupplierProductCollection.
 */
using Obdero.Contracts.Frontend.MasterProducts.GetSupplierProducts;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetSupplierProducts
{
    public class DTSupplierProduct : ISupplierProduct
    {
        public int Id { get; set; }
        public int MasterProductId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// Last price and its date are both nullable, so a listing may have no recorded price.
        /// </summary>
        public decimal? LastPrice { get; set; }
        public DateTimeOffset? LastPriceDate { get; set; }
        public bool Obsolete { get; set; }
        public decimal? BaseUomPrice { get; set; }
        public bool WarrantyApplies { get; set; }
        public bool IsConsignmentStock { get; set; }
        public string MasterProductCode { get; set; }
        /// <summary>
        /// Unlike the nullable BaseUomPrice, the master product's base price is always present.
        /// </summary>
        public decimal MasterBaseUomPrice { get; set; }
    }
}
