/*
 * Contract with no members for one pick unallocation.
 */
namespace Obdero.Contracts.Frontend.Dockets.UnallocatePickAllocations;

public interface IPickUnallocation
{
}
