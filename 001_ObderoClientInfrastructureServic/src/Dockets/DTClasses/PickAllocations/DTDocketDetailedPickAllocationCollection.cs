using Obdero.Contracts.Frontend.Dockets.GetDocketDetailedPickAllocations;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    /// <summary>
    /// DTO for a collection of detailed pick allocations of a docket.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DTDocketDetailedPickAllocationCollection : IDocketDetailedPickAllocationCollection
    {
        /// <inheritdoc cref="IDocketDetailedPickAllocationCollection.DetailedPickAllocations" />
        public List<DTDocketDetailedPickAllocation> DetailedPickAllocations { get; set; }
        /// <summary>
        /// The public property stays a concrete List of DTO elements so System.Text.Json can
        /// construct them; this explicit member hands the same list to interface callers, and null
        /// is returned unchanged when the response omits it.
        /// </summary>
        IEnumerable<IDocketDetailedPickAllocation> IDocketDetailedPickAllocationCollection.DetailedPickAllocations =>
            DetailedPickAllocations;
    }
}
