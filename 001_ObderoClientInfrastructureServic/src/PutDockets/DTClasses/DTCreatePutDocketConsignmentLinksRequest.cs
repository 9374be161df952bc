/*
 * Body posted to put-dockets/{id}/consignment-links by PutDocketService, naming the consignment to
 * link.
 */
using Obdero.Contracts.Frontend.PutDockets.CreatePutDocketConsignmentLink;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses
{
    public class DTCreatePutDocketConsignmentLinksRequest : ICreatePutDocketConsignmentLinkRequest
    {
        public int ConsignmentId { get; set; }
    }
}
