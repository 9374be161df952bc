/*
 * Stock summary row; its seven UOM properties, including Uom1 to Uom3, share this namespace's
 * memberless IUom type.
 */
namespace Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

public interface IStockOnHandSummary
{
    IAccountOwner AccountOwner { get; }
    IUom HandlingProductUom { get; }
    IUom MeasureUom { get; }
    IUom PickPutProductUom { get; }
    IUom ReportUom { get; }
    IUom Uom1 { get; }
    IUom Uom2 { get; }
    IUom Uom3 { get; }
    IWarehouse Warehouse { get; }
}
