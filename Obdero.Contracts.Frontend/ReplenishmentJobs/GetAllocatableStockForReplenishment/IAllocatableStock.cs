/*
 * Empty contract for one allocatable replenishment stock entry; no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs.GetAllocatableStockForReplenishment;

public interface IAllocatableStock
{
}
