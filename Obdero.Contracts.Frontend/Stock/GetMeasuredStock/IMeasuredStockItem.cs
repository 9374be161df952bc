/*
 * Empty contract for one measured stock item; declares no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetMeasuredStock;

public interface IMeasuredStockItem
{
}
