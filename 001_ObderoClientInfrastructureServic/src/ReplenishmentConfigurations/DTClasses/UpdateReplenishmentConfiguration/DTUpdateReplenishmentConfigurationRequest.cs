/*
 * Body sent with PUT to update a configuration. It repeats every create field and adds the id of
 * the record to change.
 */
using Obdero.Contracts.Frontend.ReplenishmentConfigurations;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses.UpdateReplenishmentConfiguration;

public class DTUpdateReplenishmentConfigurationRequest : IUpdateReplenishmentConfigurationRequest
{
    /// <summary>
    /// Identifies the record being changed. It travels in the body, because the PUT goes to the
    /// bare collection path with no id in the URL.
    /// </summary>
    public int ReplenishmentConfigurationId { get; set; }
    public int WarehouseId { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public int ProductId { get; set; }
    public int StorageBinId { get; set; }
    public int ThresholdBaseQuantity { get; set; }
    public int ThresholdProductUomId { get; set; }
    public int TargetBaseQuantity { get; set; }
    public int TargetProductUomId { get; set; }
    public bool Disabled { get; set; }
}
