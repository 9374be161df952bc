/*
 * Empty handling product UOM contract for workshop stock on hand.
 */
namespace Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

public interface IHandlingProductUom
{
}
