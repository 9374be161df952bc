/*
 * Exposes replenishment configurations as a read-only collection with Count.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.ReplenishmentConfigurations;

public interface IReplenishmentConfigurationCollection
{
    IReadOnlyCollection<IReplenishmentConfiguration> ReplenishmentConfigurations { get; }
}
