using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses.UpdateReplenishmentConfiguration;
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations;

/// <summary>
/// Handles API calls related to replenishment configurations
/// </summary>
public interface IReplenishmentConfigurationService
{
    /// <summary>
    /// Creates a new replenishment configuration using the given request data.
    /// </summary>
    Task<IResult> CreateReplenishmentConfigurationAsync(DTCreateReplenishmentConfigurationRequest request);

    /// <summary>
    /// Searches for replenishment configurations using the given search criteria. The search returns any replenishment configurations that match all of the given search parameters.
    /// </summary>
    Task<IResult<DTReplenishmentConfigurationCollection>> SearchReplenishmentConfigurationsAsync(
        IReadOnlyCollection<int> storageBinIds = null, IReadOnlyCollection<int> productIds = null,
        IReadOnlyCollection<int> warehouseIds = null, IReadOnlyCollection<int> accountOwnerIds = null,
        int? accountOwnerRecordTypeId = null, bool? enabled = true, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates the replenishment configuration with the given id using the provided data.
    /// </summary>
    Task<IResult> UpdateReplenishmentConfigurationAsync(DTUpdateReplenishmentConfigurationRequest request);

    /// <summary>
    /// Deletes the replenishment configuration with the given id.
    /// </summary>
    Task<IResult> DeleteReplenishmentConfigurationAsync(int replenishmentConfigurationId);
}
