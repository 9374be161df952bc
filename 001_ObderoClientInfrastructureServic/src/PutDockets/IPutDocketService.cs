/*
 * Declares the put docket calls used when receiving a consignment: one creates dockets from a
 * request and one links consignments to a docket by its id.
 */
using Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets;

public interface IPutDocketService
{
    /// <summary>
    /// Receive Consignment. Creates putdockets per receiver code.
    /// </summary>
    Task<IResult<ICreatedPutDockets>> CreatePutDocketAsync(DTCreatePutDocketsRequest docketsToCreate);

    /// <summary>
    /// Takes the id of an existing put docket, and the result carries no payload.
    /// </summary>
    Task<IResult> CreatePutDocketConsignmentLinksAsync(int putDocketId, DTCreatePutDocketConsignmentLinksRequest request);
}
