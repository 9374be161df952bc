/*
 * Bundles the stock lines to adjust into one request exposed through IAdjustStockRequest.
 */
using Obdero.Contracts.Frontend.Stock.AdjustStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    internal class DTAdjustStockRequest : IAdjustStockRequest
    {
        /// <summary>
        /// Typed as the contract interface, so any IStockToAdjust implementation can be assigned.
        /// </summary>
        public IEnumerable<IStockToAdjust> StockToAdjust { get; set; }
    }
}
