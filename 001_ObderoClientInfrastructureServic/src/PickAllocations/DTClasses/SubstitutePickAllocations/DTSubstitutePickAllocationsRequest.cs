/*
 * Body that SubstituteAsync posts: the pick allocation ids to substitute and a single license
 * plate id, both checked by the service before sending.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations
{
    using Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

    public class DTSubstitutePickAllocationsRequest : ISubstitutePickAllocationsRequest
    {
        #region Properties

        public IEnumerable<int> PickAllocationIds { get; set; }
        public int LicensePlateId { get; set; }

        #endregion
    }
}
