/*
 * Declares the client operations for put dockets: creating them and returning what was created,
 * and linking one docket to consignments, each reporting success or failure as a result object.
 */
using Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets
{
    public interface IPutDocketsService
    {
        Task<IResult<ICreatedPutDockets>> CreatePutDocketAsync(DTCreatePutDocketsRequest docketsToCreate);
        Task<IResult> CreatePutDocketConsignmentLinksAsync(int putDocketId, DTCreatePutDocketConsignmentLinksRequest request);
    }
}
