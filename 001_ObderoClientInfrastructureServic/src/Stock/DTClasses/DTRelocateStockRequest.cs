/*
 * Carries the list of stock to relocate, typed concretely and exposed through
 * IRelocateStockRequest.
 */
using Obdero.Contracts.Frontend.Stock.RelocateStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTRelocateStockRequest : IRelocateStockRequest
    {
        public IEnumerable<DTStockToRelocate> StockToRelocate { get; set; }
        /// <summary>
        /// Returns the same sequence object as the interface type, and null stays null.
        /// </summary>
        IEnumerable<IStockToRelocate> IRelocateStockRequest.StockToRelocate => StockToRelocate;
    }
}
