/*
 * Contract with no members for one pick allocation, as listed by IPickAllocations.
 */
namespace Obdero.Contracts.Frontend.Dockets.CreatePickAllocations;

public interface IPickAllocation
{
}
