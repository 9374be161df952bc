/*
 * Contract with no members for one detailed docket pick allocation.
 */
namespace Obdero.Contracts.Frontend.Dockets.GetDocketDetailedPickAllocations;

public interface IDocketDetailedPickAllocation
{
}
