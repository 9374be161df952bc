/*
 * Empty contract for one relocation stock item; declares no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetRelocationStock;

public interface IRelocationStockItem
{
}
