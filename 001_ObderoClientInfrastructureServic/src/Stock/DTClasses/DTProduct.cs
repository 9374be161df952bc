/*
 * Describes a product for detailed stock on hand: identity, optional group, barcodes, dangerous
 * goods data, shelf life and ten free reference fields, all exposed through IProduct.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTProduct : IProduct
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so a product may belong to no group. GroupName is not tied to GroupId by this
        /// class.
        /// </summary>
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public string Attribute { get; set; }

        /// <summary>
        /// The three barcode fields are independent strings, and any of them may be empty.
        /// </summary>
        public string Gtin13 { get; set; }
        public string Gtin14 { get; set; }
        public string Gtin8 { get; set; }

        /// <summary>
        /// Nullable, so a product may carry no dangerous goods classification. The division,
        /// packing group and code strings are stored separately.
        /// </summary>
        public int? DangerousGoodsUNCodeId { get; set; }
        public string DangerousGoodsDivision { get; set; }
        public string DangerousGoodsPackingGroup { get; set; }
        public string DangerousGoodsUNCode { get; set; }

        /// <summary>
        /// Null when the product has no shelf life set.
        /// </summary>
        public int? ShelfLifeDays { get; set; }

        /// <summary>
        /// Ten numbered reference slots, each an independent string.
        /// </summary>
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public string Reference3 { get; set; }
        public string Reference4 { get; set; }
        public string Reference5 { get; set; }
        public string Reference6 { get; set; }
        public string Reference7 { get; set; }
        public string Reference8 { get; set; }
        public string Reference9 { get; set; }
        public string Reference10 { get; set; }
    }
}
