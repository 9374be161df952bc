/*
 * Empty contract for one substituted pick allocation; declares no members.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.SubstitutePickAllocations;

public interface ISubstitutedPickAllocation
{
}
