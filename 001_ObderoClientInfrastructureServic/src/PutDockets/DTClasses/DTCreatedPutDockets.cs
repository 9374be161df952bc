/*
 * Response of the put-docket creation call, read by PutDocketService and exposed as
 * ICreatedPutDockets.
 */
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses
{
    internal class DTCreatedPutDockets : ICreatedPutDockets
    {
        public IReadOnlyCollection<int> PutDocketIds { get; set; }
    }
}
