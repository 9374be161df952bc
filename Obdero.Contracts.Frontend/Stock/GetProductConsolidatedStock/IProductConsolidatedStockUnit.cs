/*
 * Empty contract for one consolidated stock unit; no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetProductConsolidatedStock;

public interface IProductConsolidatedStockUnit
{
}
