/*
 * Id of one file created by the attachment POST, read from the response body.
 */
using Obdero.Contracts.Frontend.Consignments;
namespace Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses
{
    internal class DTCreatedConsignmentAttachment : ICreatedConsignmentAttachment
    {
        public int FileId { get; set; }
    }
}
