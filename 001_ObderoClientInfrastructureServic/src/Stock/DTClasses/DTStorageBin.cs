/*
 * Describes a storage bin for detailed stock on hand: tier, bay and row ids, display name, both
 * order forms, a quarantine flag and a storage type. It implements that contract's IStorageBin.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;
using Obdero.ErpShared;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStorageBin : IStorageBin
{
    public int Id { get; set; }
    public int TierId { get; set; }
    public int BayId { get; set; }
    public int RowId { get; set; }
    public string FullName { get; set; }
    public string FullOrder { get; set; }
    public LocationFullOrder FullOrderV2 { get; set; }
    public bool Quarantined { get; set; }
    public int StorageTypeId { get; set; }
    public string StorageTypeName { get; set; }
}
