/*
 * Empty contract for one detailed replenishment job; declares no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs.SearchReplenishmentJobs;

public interface IDetailedReplenishmentJob
{
}
