/*
 * Depots contract under GetDepots; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Depots.GetDepots;

public interface IDepots
{
}
