/*
 * Empty response contract for a created replenishment job; no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs.CreateReplenishmentJob;

public interface ICreatedReplenishmentJobResponse
{
}
