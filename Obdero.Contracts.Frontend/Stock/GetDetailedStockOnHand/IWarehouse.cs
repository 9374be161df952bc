/*
 * Empty warehouse contract for detailed stock on hand rows.
 */
namespace Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

public interface IWarehouse
{
}
