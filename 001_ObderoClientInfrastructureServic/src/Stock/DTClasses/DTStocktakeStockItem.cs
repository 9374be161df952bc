/*
 * Describes one licence-plate stock row for a stocktake as a plain settable holder for
 * IStocktakeStockItem. It pairs ids with display names for the product, owner, location and units
 * of measure.
 */
using Obdero.Contracts.Frontend.Stock.GetStocktakeStock;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStocktakeStockItem : IStocktakeStockItem
{
    public DateTime? DateRequirement { get; set; }
    /// <summary>
    /// Both converted quantities are decimals, unlike the integer BaseQuantity, so they can carry
    /// fractional amounts.
    /// </summary>
    public decimal ConvertedAllocatedQuantity { get; set; }
    public decimal ConvertedUomQuantity { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public int BaseQuantity { get; set; }
    public int HandlingUomId { get; set; }
    public int LicensePlateId { get; set; }
    public int PickPutUomBaseConversion { get; set; }
    public int PickPutUomId { get; set; }
    public int ProductId { get; set; }
    public int StorageBinId { get; set; }
    /// <summary>
    /// The measure unit id and its conversion are both nullable, while the pick-put and handling
    /// unit ids are non-nullable ints, so a row may lack only the measure unit.
    /// </summary>
    public int? MeasureUomBaseConversion { get; set; }
    public int? MeasureUomId { get; set; }
    public string AccountOwnerName { get; set; }
    public string Batch { get; set; }
    public string FullLocationName { get; set; }
    public string HandlingUomName { get; set; }
    public string LicensePlateNumber { get; set; }
    /// <summary>
    /// Nullable, so a row can carry no lock transaction id.
    /// </summary>
    public int? LockTransactionId { get; set; }
    public string MeasureUomName { get; set; }
    public string PickPutUomName { get; set; }
    public string ProductCode { get; set; }
    public string ProductDescription { get; set; }
    public DateRequirementType ProductDateRequirementType { get; set; }
    public string Serial { get; set; }
    public string Sscc { get; set; }
}
