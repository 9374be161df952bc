/*
 * Wraps the list of relocation stock items and exposes it through IRelocationStock.
 */
using Obdero.Contracts.Frontend.Stock.GetRelocationStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
public partial class DTRelocationStock : IRelocationStock
{
    public List<DTRelocationStockItem> RelocationStock { get; set; }
    /// <summary>
    /// The same list instance is returned as the interface sequence.
    /// </summary>
    IEnumerable<IRelocationStockItem> IRelocationStock.RelocationStock => RelocationStock;
}
