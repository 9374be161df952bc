/*
 * Empty contract for one replenishment license plate; no members.
 */
namespace Obdero.Contracts.Frontend.Stock.GetReplenishmentLicensePlate;

public interface IReplenishmentLicensePlate
{
}
