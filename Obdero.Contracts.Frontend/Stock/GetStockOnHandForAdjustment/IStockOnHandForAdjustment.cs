/*
 * Empty contract for one stock on hand row for adjustment.
 */
namespace Obdero.Contracts.Frontend.Stock.GetStockOnHandForAdjustment;

public interface IStockOnHandForAdjustment
{
}
