/*
 * Empty request contract for deleting stock; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.Stock.DeleteStock;

public interface IDeleteStockRequest
{
}
