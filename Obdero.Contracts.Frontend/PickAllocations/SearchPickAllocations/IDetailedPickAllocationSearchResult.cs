/*
 * Empty contract for one detailed pick allocation search result.
 */
namespace Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;

public interface IDetailedPickAllocationSearchResult
{
}
