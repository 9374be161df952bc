/*
 * Wraps a list of detailed stock-on-hand records and exposes it through
 * IDetailedStockOnHandCollection.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTDetailedStockOnHandCollection : IDetailedStockOnHandCollection
    {
        public List<DTDetailedStockOnHand> DetailedStockOnHand { get; set; }
        /// <summary>
        /// Covariance returns the same List instance as IEnumerable, so later changes to the list
        /// show through the interface, and a null list stays null.
        /// </summary>
        IEnumerable<IDetailedStockOnHand> IDetailedStockOnHandCollection.DetailedStockOnHand => DetailedStockOnHand;
    }
}
