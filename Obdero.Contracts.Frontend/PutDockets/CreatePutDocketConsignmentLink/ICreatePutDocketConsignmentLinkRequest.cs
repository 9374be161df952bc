/*
 * Empty request contract for linking a put docket to a consignment.
 */
namespace Obdero.Contracts.Frontend.PutDockets.CreatePutDocketConsignmentLink;

public interface ICreatePutDocketConsignmentLinkRequest
{
}
