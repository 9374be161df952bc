/*
 * Empty request contract for fetching allocatable stock; declares no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetAllocatableStock;

public interface IGetAllocatableStockRequest
{
}
