/*
 * Storage types exposed as a read-only counted collection.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities.StorageTypes;

public interface IStorageTypeCollection
{
    IReadOnlyCollection<IStorageType> StorageTypes { get; }
}
