/*
 * Empty contract for one pick allocation stock location entry.
 */
namespace Obdero.Contracts.Frontend.Stock.GetPickAllocationStockLocations;

public interface IPickAllocationStockLocation
{
}
