/*
 * Request body for confirming pick allocations: PickAllocationService.ConfirmAsync fills
 * PickAllocationIds and posts it as JSON to the confirm endpoint.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Obdero.Contracts.Frontend.PickAllocations;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.ConfirmPickAllocations
{
    internal class DTConfirmPickAllocationsRequest : IConfirmPickAllocationsRequest
    {
        #region Properties

        public IEnumerable<int> PickAllocationIds { get; set; }

        #endregion
    }
}
