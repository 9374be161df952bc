/*
 * Empty contract for one stocktake stock item; declares no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetStocktakeStock;

public interface IStocktakeStockItem
{
}
