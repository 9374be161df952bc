/*
 * Wraps the workshop stock rows; the internal class returns its same List through the contract as
 * IEnumerable of IDetailedWorkshopStockOnHand, and null when unset.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

class DTDetailedWorkshopStockOnHandCollection : IDetailedWorkshopStockOnHandCollection
{
    public List<DTDetailedWorkshopStockOnHand> DetailedStockOnHand { get; set; }

    IEnumerable<IDetailedWorkshopStockOnHand> IDetailedWorkshopStockOnHandCollection.DetailedStockOnHand => DetailedStockOnHand;
}
