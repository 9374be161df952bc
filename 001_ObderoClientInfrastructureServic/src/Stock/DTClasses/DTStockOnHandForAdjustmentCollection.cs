/*
 * Wraps the list of stock-on-hand-for-adjustment records and exposes it through
 * IStockOnHandForAdjustmentCollection.
 */
using Obdero.Contracts.Frontend.Stock.GetStockOnHandForAdjustment;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStockOnHandForAdjustmentCollection : IStockOnHandForAdjustmentCollection
    {
        public List<DTStockOnHandForAdjustment> Stock { get; set; }
        /// <summary>
        /// Returns the same list instance as the interface sequence.
        /// </summary>
        IEnumerable<IStockOnHandForAdjustment> IStockOnHandForAdjustmentCollection.Stock => this.Stock;
    }
}
