/*
 * Holds one replenishment configuration as read back from the search call. Next to each numeric id
 * it carries display values, such as warehouse, owner and product names, the bin's full name, and
 * unit and config-set names with their base conversions.
 */
using Obdero.Contracts.Frontend.ReplenishmentConfigurations;
using Obdero.ErpShared;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations.DTClasses;

public class DTReplenishmentConfiguration : IReplenishmentConfiguration
{
    public int Id { get; set; }
    public int StorageBinId { get; set; }
    /// <summary>
    /// Typed as LocationFullOrder from the shared ERP namespace and kept alongside the numeric
    /// StorageBinId.
    /// </summary>
    public LocationFullOrder StorageBinFullOrder { get; set; }
    public int WarehouseId { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public int ProductId { get; set; }
    public int ThresholdBaseQuantity { get; set; }
    public int ThresholdProductUomId { get; set; }
    public int TargetBaseQuantity { get; set; }
    public int TargetProductUomId { get; set; }
    public bool Disabled { get; set; }
    /// <summary>
    /// Disabled and Inactive are separate flags here. Only Disabled is also sent by the create and
    /// update requests.
    /// </summary>
    public bool Inactive { get; set; }
    public string WarehouseName { get; set; }
    public string AccountOwnerName { get; set; }
    public string ProductCode { get; set; }
    public string ProductDescription { get; set; }
    public string StorageBinFullName { get; set; }
    public string ThresholdProductUomName { get; set; }
    /// <summary>
    /// Base conversion for the threshold unit. The target unit keeps its own in
    /// TargetProductUomBaseConversion, so the two units are converted independently.
    /// </summary>
    public int ThresholdProductUomBaseConversion { get; set; }
    public int ThresholdConfigSetId { get; set; }
    public string ThresholdConfigSetName { get; set; }
    public string TargetProductUomName { get; set; }
    public int TargetProductUomBaseConversion { get; set; }
    public int TargetConfigSetId { get; set; }
    public string TargetConfigSetName { get; set; }

}
