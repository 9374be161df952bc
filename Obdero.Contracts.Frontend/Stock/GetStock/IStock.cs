/*
 * Empty contract for one stock entry; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.Stock.GetStock;

public interface IStock
{
}
