/*
 * Pick allocation source given by an id and record type id pair.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

public interface IPickAllocationFromDetails
{
    int AllocationFromId { get; }
    int AllocationFromRecordTypeId { get; }
}
