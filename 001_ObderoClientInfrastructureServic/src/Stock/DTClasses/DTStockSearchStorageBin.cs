/*
 * Describes a storage bin matched by a stock search. Beside its flags and decimal SleCapacity it
 * carries two order forms: the string FullOrder and the LocationFullOrder FullOrderV2. It
 * implements the search contract's IStorageBin and holds no logic.
 */
using Obdero.Contracts.Frontend.Stock.SearchStock;
using Obdero.ErpShared;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockSearchStorageBin : IStorageBin
{
    public int Id { get; set; }
    public string FullName { get; set; }
    public string FullOrder { get; set; }
    public LocationFullOrder FullOrderV2 { get; set; }
    public string Barcode { get; set; }
    public int WarehouseId { get; set; }
    public int EntityId { get; set; }
    public bool Quarantined { get; set; }
    public bool AllowsMixedProducts { get; set; }
    public int StorageTypeId { get; set; }
    public decimal SleCapacity { get; set; }
    public bool Enabled { get; set; }
    public bool Inactive { get; set; }
}
