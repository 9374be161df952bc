/*
 * Body of the relocate-consolidation post, holding only the destination bin; the consolidation ID
 * travels in the URL path.
 */
using Obdero.Contracts.Frontend.LicensePlateConsolidations.RelocateConsolidation;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations.DTClasses.RelocateConsolidation
{
    class DTRelocateConsolidationRequest : IRelocateConsolidationRequest
    {
        public int DestinationStorageBinId { get; set; }
    }
}
