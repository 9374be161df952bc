/*
 * Empty request contract for substituting pick allocations; declares no members.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

public interface ISubstitutePickAllocationsRequest
{
}
