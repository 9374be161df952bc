/*
 * Carries one product matched by a stock search as settable properties for the contract's
 * IProduct, with no logic. GroupId is its only nullable value, so a matched product can have no
 * group, while Type and the two flags always hold a value.
 */
using Obdero.Contracts.Frontend.Stock.SearchStock;
using Obdero.ErpShared.Enums.Inventory.Product;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockSearchProduct : IProduct
{
    public int Id { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public string Attribute { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public string Gtin8 { get; set; }
    public string Gtin13 { get; set; }
    public string Gtin14 { get; set; }
    public int EntityId { get; set; }
    public bool Obsolete { get; set; }
    public int? GroupId { get; set; }
    public ProductType Type { get; set; }
    public bool Inactive { get; set; }
}
