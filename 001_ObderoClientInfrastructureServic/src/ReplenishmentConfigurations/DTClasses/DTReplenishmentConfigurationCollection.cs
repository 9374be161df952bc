/*
 * Wraps the list of configurations a search returns. The service reads the response body into this
 * type.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.ReplenishmentConfigurations;
using Obdero.Contracts.Frontend.ReplenishmentConfigurations.SearchReplenishmentConfiguration;
using Obdero.ErpShared;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses;

public class DTReplenishmentConfigurationCollection : IReplenishmentConfigurationCollection
{
    public List<DTReplenishmentConfiguration> ReplenishmentConfigurations { get; set; }
    /// <summary>
    /// The explicit interface member exposes the same List as a read-only collection typed by the
    /// interface, through covariance. A null list yields null.
    /// </summary>
    IReadOnlyCollection<IReplenishmentConfiguration> IReplenishmentConfigurationCollection.ReplenishmentConfigurations => ReplenishmentConfigurations;
}
