/*
 * Batch body for the put-dockets POST, holding every docket to create in one request.
 */
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses
{
    public class DTCreatePutDocketsRequest : ICreatePutDocketsRequest
    {
        public IReadOnlyCollection<DTCreatePutDocketRequest> PutDockets { get; set; }
    }
}
