/*
 * Fleet next availability contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Fleets.GetNextAvailability;

public interface IFleetNextAvailability
{
}
