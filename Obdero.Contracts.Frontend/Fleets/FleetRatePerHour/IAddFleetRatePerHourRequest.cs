/*
 * Request contract for adding a fleet rate per hour; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Fleets.FleetRatePerHour;

public interface IAddFleetRatePerHourRequest
{
}
