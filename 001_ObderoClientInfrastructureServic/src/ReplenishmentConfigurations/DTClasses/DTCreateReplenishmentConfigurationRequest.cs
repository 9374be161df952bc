/*
 * Carries the fields a client sends to create a replenishment configuration. The service posts it
 * as a JSON body to the configurations endpoint.
 */
using Obdero.Contracts.Frontend.ReplenishmentConfigurations.CreateReplenishmentConfiguration;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses;

public class DTCreateReplenishmentConfigurationRequest : ICreateReplenishmentConfigurationRequest
{
    public int WarehouseId { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public int ProductId { get; set; }
    public int StorageBinId { get; set; }
    /// <summary>
    /// Threshold and target each pair a base quantity with their own unit-of-measure id, so the two
    /// can be expressed in different units.
    /// </summary>
    public int ThresholdBaseQuantity { get; set; }
    public int ThresholdProductUomId { get; set; }
    public int TargetBaseQuantity { get; set; }
    public int TargetProductUomId { get; set; }
    public bool Disabled { get; set; }
}
