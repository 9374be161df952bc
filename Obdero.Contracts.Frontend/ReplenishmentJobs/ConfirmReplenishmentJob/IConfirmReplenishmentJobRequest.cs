/*
 * Empty request contract for confirming one replenishment job; no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentJobs.ConfirmReplenishmentJob;

public interface IConfirmReplenishmentJobRequest
{
}
