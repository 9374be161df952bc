/*
 * Empty contract for one replenishment configuration; declares no members.
 */
namespace Obdero.Contracts.Frontend.ReplenishmentConfigurations;

public interface IReplenishmentConfiguration
{
}
