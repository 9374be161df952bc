/*
 * Exposes workshop rows under the DetailedStockOnHand name as an enumerable.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

public interface IDetailedWorkshopStockOnHandCollection
{
    IEnumerable<IDetailedWorkshopStockOnHand> DetailedStockOnHand { get; }
}
