/*
 * Summarises a product's consolidated stock as a list of per-unit breakdowns plus an item count
 * and total base quantity, read through IProductConsolidatedStock.
 */
using Obdero.Contracts.Frontend.Stock.GetMeasuredStock;
using Obdero.Contracts.Frontend.Stock.GetProductConsolidatedStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTProductConsolidatedStock : IProductConsolidatedStock
    {
        public List<DTProductConsolidatedStockUnit> StockUnits { get; set; }
        /// <summary>
        /// Returns the same list instance through the interface.
        /// </summary>
        IEnumerable<IProductConsolidatedStockUnit> IProductConsolidatedStock.StockUnits => StockUnits;

        /// <summary>
        /// Both totals are stored values and are not summed from StockUnits here.
        /// </summary>
        public int ItemCount { get; set; }
        public int BaseQuantity { get; set; }
    }
}
