/*
 * Empty UOM contract shared by every stock summary UOM property.
 */
namespace Obdero.Contracts.Frontend.Stock.GetStockOnHandSummary;

public interface IUom
{
}
