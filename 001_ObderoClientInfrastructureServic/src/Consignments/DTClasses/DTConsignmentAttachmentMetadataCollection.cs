/*
 * Holds the attachment metadata list with concrete DT items; the explicit interface member returns
 * that same instance as IConsignmentAttachmentMetadata items, which the covariance of
 * IReadOnlyCollection allows.
 */
using Obdero.Contracts.Frontend.Consignments;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    internal class DTConsignmentAttachmentMetadataCollection : IConsignmentAttachmentMetadataCollection
    {
        public IReadOnlyCollection<DTConsignmentAttachmentMetadata> Metadatas { get; set; } = null!;

        IReadOnlyCollection<IConsignmentAttachmentMetadata> IConsignmentAttachmentMetadataCollection.Metadatas => Metadatas;
    }
}
