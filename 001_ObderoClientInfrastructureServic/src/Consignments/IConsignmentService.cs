/*
 * Declares async consignment operations keyed by consignment id. They list, create and delete
 * attachment files and fetch the consignment itself, each returning an IResult wrapper. Only the
 * two read methods take a cancellation token, so create and delete cannot be cancelled through
 * this contract.
 */
using Obdero.Client.Infrastructure.Services.Api.Consignments.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Consignments;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Consignments;

public interface IConsignmentService
{
    Task<IResult<IConsignmentAttachmentMetadataCollection>> GetConsignmentAttachmentsMetadataByIdAsync(int consignmentId, CancellationToken cancelToken = default);
    Task<IResult<ICreatedConsignmentAttachments>> CreateConsignmentAttachmentsByIdAsync(int consignmentId, DTCreateConsignmentAttachments[] attachments);
    Task<IResult> DeleteConsignmentAttachmentsByIdAsync(int consignmentId, int fileId);
    Task<IResult<IConsignment>> GetConsignmentByIdAsync(int consignmentId, CancellationToken cancelToken = default);
}
