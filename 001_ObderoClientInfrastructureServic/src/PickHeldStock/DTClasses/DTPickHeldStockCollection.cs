/*
 * Wraps the held-stock list that PickHeldStockService reads from its search response.
 */
using Obdero.Contracts.Frontend.PickHeldStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickHeldStock.DTClasses
{
    internal class DTPickHeldStockCollection : IPickHeldStockCollection
    {
        public List<DTPickHeldStock> PickHeldStock { get; set; }
        /// <summary>
        /// The explicit interface member hands back the same List, typed as
        /// IEnumerable&lt;IPickHeldStock&gt;.
        /// </summary>
        IEnumerable<IPickHeldStock> IPickHeldStockCollection.PickHeldStock => this.PickHeldStock;
    }
}
