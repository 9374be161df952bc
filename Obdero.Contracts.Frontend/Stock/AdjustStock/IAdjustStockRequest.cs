/*
 * Empty request contract for adjusting stock; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.Stock.AdjustStock;

public interface IAdjustStockRequest
{
}
