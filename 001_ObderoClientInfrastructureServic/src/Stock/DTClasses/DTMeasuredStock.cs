/*
 * Wraps the list of measured stock items and exposes it through IMeasuredStock.
 */
using Obdero.Contracts.Frontend.Stock.GetMeasuredStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTMeasuredStock : IMeasuredStock
    {
        public List<DTMeasuredStockItem> MeasuredStock { get; set; }
        /// <summary>
        /// The same list instance is returned as the interface sequence.
        /// </summary>
        IEnumerable<IMeasuredStockItem> IMeasuredStock.MeasuredStock => MeasuredStock;
    }
}
