/*
 * Holds attachment metadata entries in a read-only counted collection named Metadatas.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Consignments;

public interface IConsignmentAttachmentMetadataCollection
{
    IReadOnlyCollection<IConsignmentAttachmentMetadata> Metadatas { get; }
}
