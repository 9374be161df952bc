/*
 * Filter body for the configuration search, built by SearchReplenishmentConfigurationsAsync from
 * its parameters and posted as JSON.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.ReplenishmentConfigurations.SearchReplenishmentConfiguration;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses.SearchReplenishmentConfigurations;

internal class DTSearchReplenishmentConfigurationsRequest : ISearchReplenishmentConfigurationsRequest
{
    public IReadOnlyCollection<int> StorageBinIds { get; set; }
    public IReadOnlyCollection<int> ProductIds { get; set; }
    public IReadOnlyCollection<int> WarehouseIds { get; set; }
    public IReadOnlyCollection<int> AccountOwnerIds { get; set; }
    /// <summary>
    /// The service sets these two from its parameters, and its Enabled parameter defaults to true.
    /// A caller must pass null explicitly to send Enabled as null.
    /// </summary>
    public int? AccountOwnerRecordTypeId { get; set; }
    public bool? Enabled { get; set; }
}
