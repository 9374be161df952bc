/*
 * Settable request options for auto-allocating a pick docket, implementing
 * IAutoAllocatePickDocketRequest.
 */
using Obdero.Contracts.Frontend.Dockets.AutoAllocatePickDocket;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocket
{
    public class DTAutoAllocatePickDocketRequest : IAutoAllocatePickDocketRequest
    {
        public bool RollbackOnPartial { get; set; }
        /// <summary>
        /// These Disallow flags are nullable, so null stays distinct from false, unlike
        /// RollbackOnPartial.
        /// </summary>
        public bool? DisallowDifferentBatch { get; set; }
        public bool? DisallowDifferentSerial { get; set; }
        public bool? DisallowDifferentDate { get; set; }
        public bool? DisallowPickOfQuarantinedStock { get; set; }
    }
}
