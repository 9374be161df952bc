/*
 * Describes one license plate of stock that is eligible for relocation: owner, product, bin and
 * warehouse, pick/put and handling units with conversions, an optional measure unit, quantities,
 * quarantine, dangerous goods reference, consolidation and any transaction lock. All values are
 * stored as supplied and read through IRelocationStockItem.
 */
using Obdero.Contracts.Frontend.Stock.GetRelocationStock;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
public partial class DTRelocationStockItem : IRelocationStockItem
{
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public int LicensePlateId { get; set; }
    public string LicensePlateNumber { get; set; }
    public int ProductId { get; set; }
    public string ProductCode { get; set; }
    public string ProductDescription { get; set; }
    public int StorageBinId { get; set; }
    public string Sscc { get; set; }
    public string Serial { get; set; }
    public string Batch { get; set; }
    public string ThirdPartyReference { get; set; }
    public int PickPutUomId { get; set; }
    public string PickPutUomName { get; set; }
    public int PickPutUomBaseConversion { get; set; }
    public int HandlingUomId { get; set; }
    public string HandlingUomName { get; set; }
    public int HandlingUomBaseConversion { get; set; }
    /// <summary>
    /// Null when no transaction holds a lock on this stock.
    /// </summary>
    public int? LockTransactionId { get; set; }

    /// <summary>
    /// The measure unit is optional. Its id and conversion are nullable.
    /// </summary>
    public int? MeasureUomId { get; set; }
    public string MeasureUomName { get; set; }
    public int? MeasureUomBaseConversion { get; set; }
    /// <summary>
    /// Keeps the offset of the received time.
    /// </summary>
    public DateTimeOffset ReceivedDateTime { get; set; }
    public int BaseQuantity { get; set; }
    public int AllocatedBaseQuantity { get; set; }
    /// <summary>
    /// Stored already converted, and not derived from BaseQuantity here.
    /// </summary>
    public decimal ConvertedUomQuantity { get; set; }
    public bool Quarantined { get; set; }
    /// <summary>
    /// Nullable, so the stock may have no dangerous goods classification.
    /// </summary>
    public int? DangerousGoodsUNCodeID { get; set; }
    public string DangerousGoodsUNNumber { get; set; }
    public int WarehouseId { get; set; }
    /// <summary>
    /// Null when the stock is not part of a consolidation.
    /// </summary>
    public int? ConsolidationId { get; set; }
    public string ConsolidationNumber { get; set; }
}
