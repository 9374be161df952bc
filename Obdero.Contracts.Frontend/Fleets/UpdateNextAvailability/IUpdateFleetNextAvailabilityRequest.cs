/*
 * Request contract for updating fleet next availability; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Fleets.UpdateNextAvailability;

public interface IUpdateFleetNextAvailabilityRequest
{
}
