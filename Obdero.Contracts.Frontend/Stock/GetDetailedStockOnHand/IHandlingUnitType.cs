/*
 * Empty handling unit type contract for detailed stock on hand.
 */
namespace Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

public interface IHandlingUnitType
{
}
