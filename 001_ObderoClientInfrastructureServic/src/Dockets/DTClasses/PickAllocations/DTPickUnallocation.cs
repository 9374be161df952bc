/*
 * Outcome for one pick allocation on unallocation: whether it was unallocated, the quantity, and
 * any error message.
 */
using Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    public class DTPickUnallocation : IPickUnallocation
    {
        public int PickAllocationId { get; set; }
        public bool Unallocated { get; set; }
        public int Quantity { get; set; }
        public string ErrorMessage { get; set; }
    }
}
