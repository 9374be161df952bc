/*
 * Wraps the per-allocation unallocation outcomes; the interface view returns the same list, so
 * null stays null.
 */
using Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    public class DTPickUnallocations : IPickUnallocations
    {
        public List<DTPickUnallocation> PickUnallocations { get; set; }
        IEnumerable<IPickUnallocation> IPickUnallocations.PickUnallocations => PickUnallocations;
    }
}
