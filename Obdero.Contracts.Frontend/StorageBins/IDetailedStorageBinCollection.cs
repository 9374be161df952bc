/*
 * Declares an interface whose get-only StorageBinStatistics member is a sequence of
 * IDetailedStorageBin items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.StorageBins;

public interface IDetailedStorageBinCollection
{
    IEnumerable<IDetailedStorageBin> StorageBinStatistics { get; }
}
