/*
 * Fleet rate per hour contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Fleets.GetRatePerHour;

public interface IFleetRatePerHour
{
}
