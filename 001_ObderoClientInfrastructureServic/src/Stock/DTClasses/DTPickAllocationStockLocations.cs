/*
 * Wraps the list of pick allocation stock locations and exposes it through
 * IPickAllocationStockLocations.
 */
using Obdero.Contracts.Frontend.Stock.GetPickAllocationStockLocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTPickAllocationStockLocations : IPickAllocationStockLocations
    {
        public List<DTPickAllocationStockLocation> StockLocations { get; set; }
        /// <summary>
        /// Returns the same list instance as an interface sequence.
        /// </summary>
        IEnumerable<IPickAllocationStockLocation> IPickAllocationStockLocations.StockLocations => StockLocations;
    }
}
