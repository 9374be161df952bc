/*
 * Response of the attachment POST; CreatedFiles keeps the concrete item type and is exposed, as
 * the same instance, through the covariant interface collection.
 */
using Obdero.Contracts.Frontend.Consignments;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    internal class DTCreatedConsignmentAttachments : ICreatedConsignmentAttachments
    {
        public IReadOnlyCollection<DTCreatedConsignmentAttachment> CreatedFiles { get; set; } = null!;

        IReadOnlyCollection<ICreatedConsignmentAttachment> ICreatedConsignmentAttachments.CreatedFiles => CreatedFiles;
    }
}
