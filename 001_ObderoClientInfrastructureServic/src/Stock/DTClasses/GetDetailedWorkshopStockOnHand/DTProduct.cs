/*
 * Product of a workshop stock row: code, description, optional group id with group name,
 * attribute, three GTIN strings, dangerous goods details and an optional shelf life. It implements
 * the workshop contract's IProduct and holds no logic.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTProduct : IProduct
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public int? GroupId { get; set; }
    public string GroupName { get; set; }
    public string Attribute { get; set; }
    public string Gtin13 { get; set; }
    public string Gtin14 { get; set; }
    public string Gtin8 { get; set; }
    /// <summary>
    /// Only the UN code id is nullable; the division, packing group and code text sit beside it as
    /// plain strings.
    /// </summary>
    public int? DangerousGoodsUNCodeId { get; set; }
    public string DangerousGoodsDivision { get; set; }
    public string DangerousGoodsPackingGroup { get; set; }
    public string DangerousGoodsUNCode { get; set; }
    public int? ShelfLifeDays { get; set; }
    /// <summary>
    /// The ten references are numbered fields, not a collection, so each is read and set by its own
    /// name.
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
