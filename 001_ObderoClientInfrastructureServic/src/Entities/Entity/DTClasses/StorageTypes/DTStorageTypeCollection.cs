/*
 * Collection of storage types; the explicit interface member returns the same list typed as
 * IStorageType.
 */
using Obdero.Contracts.Frontend.Entities.StorageTypes;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.StorageTypes
{
    internal class DTStorageTypeCollection : IStorageTypeCollection
    {
        public IReadOnlyCollection<DTStorageType> StorageTypes { get; set; }
        IReadOnlyCollection<IStorageType> IStorageTypeCollection.StorageTypes => StorageTypes;
    }
}
