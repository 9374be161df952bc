/*
 * Empty contract for one item when confirming replenishment jobs.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs.ConfirmReplenishmentJobs;

public interface IConfirmReplenishmentJobItem
{
}
