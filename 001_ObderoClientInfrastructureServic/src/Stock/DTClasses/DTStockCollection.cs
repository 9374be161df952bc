/*
 * Wraps a sequence of stock rows and exposes it through IStockCollection.
 */
using Obdero.Contracts.Frontend.Stock.GetStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTStockCollection : IStockCollection
    {
        public IEnumerable<DTStock> Stock { get; set; }
        /// <summary>
        /// Returns the same sequence object, so a lazily built sequence is evaluated again on each
        /// enumeration.
        /// </summary>
        IEnumerable<IStock> IStockCollection.Stock => this.Stock;
    }
}
