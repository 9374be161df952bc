/*
 * Wraps the bin sequence returned by StorageBinService and exposes it through the contract
 * interface.
 */
using Obdero.Contracts.Frontend.StorageBins;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.StorageBins.DTClasses
{
    public class DTDetailedStorageBinCollection : IDetailedStorageBinCollection
    {
        public IEnumerable<DTDetailedStorageBin> StorageBinStatistics { get; set; }

        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so the same sequence object is returned without
        /// copying, and null stays null.
        /// </summary>
        IEnumerable<IDetailedStorageBin> IDetailedStorageBinCollection.StorageBinStatistics => StorageBinStatistics;
    }
}
