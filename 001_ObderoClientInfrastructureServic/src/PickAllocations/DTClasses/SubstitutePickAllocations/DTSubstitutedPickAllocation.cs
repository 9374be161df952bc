/*
 * One allocation in the substitute response, with its id, allocated quantity and allocation source
 * pair; callers read it as ISubstitutedPickAllocation via DTSubstitutedPickAllocationCollection.
 */
namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations
{
    using Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

    public class DTSubstitutedPickAllocation : ISubstitutedPickAllocation
    {
        #region Implementation

        public int AllocationId { get; set; }
        public int AllocatedQuantity { get; set; }
        public int AllocationFromId { get; set; }
        public int AllocationFromRecordTypeId { get; set; }

        #endregion
    }
}
