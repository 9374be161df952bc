/*
 * Empty response contract for a reserved replenishment number; no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs;

public interface IReserveReplenishmentNumberResponse
{
}
