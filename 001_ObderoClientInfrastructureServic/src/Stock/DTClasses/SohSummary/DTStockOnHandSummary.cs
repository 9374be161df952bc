/*
 * Summarises stock on hand for one product row: owner, warehouse, quantities, config set, a
 * quarantine flag, a price and several units of measure. Nested values use this namespace's
 * concrete DTAccountOwner, DTUom and DTWarehouse. Explicit interface members return those same
 * instances as the contract types, null included.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SohSummary;

public class DTStockOnHandSummary : IStockOnHandSummary
{
    public int ProductId { get; set; }
    public string ProductCode { get; set; }
    public string ProductDescription { get; set; }

    public DTAccountOwner AccountOwner { get; set; }
    IAccountOwner IStockOnHandSummary.AccountOwner => AccountOwner;

    /// <summary>
    /// Base, allocated and ordered quantities are ints held side by side; nothing here derives one
    /// from another.
    /// </summary>
    public int BaseQuantity { get; set; }
    public int AllocatedQuantity { get; set; }
    public int OrderedQuantity { get; set; }

    public int ConfigSetId { get; set; }
    public string ConfigSetName { get; set; }
    public bool ConfigSetIsDefault { get; set; }

    public bool ContainsQuarantined { get; set; }

    public DTUom PickPutProductUom { get; set; }
    IUom IStockOnHandSummary.PickPutProductUom => PickPutProductUom;

    public DTUom HandlingProductUom { get; set; }
    IUom IStockOnHandSummary.HandlingProductUom => HandlingProductUom;

    public DTUom MeasureUom { get; set; }
    IUom IStockOnHandSummary.MeasureUom => MeasureUom;

    public DTUom ReportUom { get; set; }
    IUom IStockOnHandSummary.ReportUom => ReportUom;

    public DTWarehouse Warehouse { get; set; }
    IWarehouse IStockOnHandSummary.Warehouse => Warehouse;

    public decimal ProductBaseUomPrice { get; set; }
    public int? ProductDangerousGoodsUNId { get; set; }

    /// <summary>
    /// ProductReferences is an array whose length is not fixed here, while Uom1 to Uom3 are three
    /// separate DTUom slots.
    /// </summary>
    public string[] ProductReferences { get; set; }
    public DTUom Uom1 { get; set; }
    IUom IStockOnHandSummary.Uom1 => Uom1;
    public DTUom Uom2 { get; set; }
    IUom IStockOnHandSummary.Uom2 => Uom2;
    public DTUom Uom3 { get; set; }
    IUom IStockOnHandSummary.Uom3 => Uom3;
}
