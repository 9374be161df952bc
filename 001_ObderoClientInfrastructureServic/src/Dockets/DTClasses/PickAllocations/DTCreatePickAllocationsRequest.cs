/*
 * Request to create pick allocations: a list of allocations to make plus optional restriction
 * flags, implementing ICreatePickAllocationsRequest.
 */
using Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    public class DTCreatePickAllocationsRequest : ICreatePickAllocationsRequest
    {
        public List<DTPickAllocationToCreate> PickAllocationsToCreate { get; set; }
        /// <summary>
        /// The interface view returns the same list reference typed as IEnumerable, so a null list
        /// surfaces as null.
        /// </summary>
        IEnumerable<IPickAllocationToCreate> ICreatePickAllocationsRequest.PickAllocationsToCreate => PickAllocationsToCreate;

        public bool? DisallowDifferentBatch { get; set; }
        public bool? DisallowDifferentSerial { get; set; }
        public bool? DisallowDifferentDate { get; set; }
        public bool? DisallowPickOfQuarantinedStock { get; set; }

    }
}
