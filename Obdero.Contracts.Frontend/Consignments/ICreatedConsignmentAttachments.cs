/*
 * Result contract that lists the created attachments read-only through CreatedFiles.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Consignments;

public interface ICreatedConsignmentAttachments
{
    IReadOnlyCollection<ICreatedConsignmentAttachment> CreatedFiles { get; }
}
