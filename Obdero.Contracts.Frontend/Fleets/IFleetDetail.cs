/*
 * Fleet detail contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Fleets;

public interface IFleetDetail
{
}
