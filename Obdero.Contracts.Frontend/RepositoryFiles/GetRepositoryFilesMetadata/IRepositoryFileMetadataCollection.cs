/*
 * Exposes repository file metadata entries as a read-only collection named Metadatas.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.RepositoryFiles.GetRepositoryFilesMetadata;

public interface IRepositoryFileMetadataCollection
{
    IReadOnlyCollection<IRepositoryFileMetadata> Metadatas { get; }
}
