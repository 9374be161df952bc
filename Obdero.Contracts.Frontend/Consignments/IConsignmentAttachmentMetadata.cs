/*
 * Contract with no members for one attachment's metadata entry.
 */
namespace Obdero.Contracts.Frontend.Consignments;

public interface IConsignmentAttachmentMetadata
{
}
