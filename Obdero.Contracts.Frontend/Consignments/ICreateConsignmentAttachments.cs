/*
 * Request contract for creating consignment attachments; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Consignments;

public interface ICreateConsignmentAttachments
{
}
