/*
 * Describes one licence-plate stock row from a stock search. It refers to its owner, product and
 * storage bin both by id and by display text, and may name a consolidation. It is a plain data
 * holder for IStock.
 */
using Obdero.Contracts.Frontend.Stock.SearchStock;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockSearchStock : IStock
{
    public int LicensePlateId { get; set; }
    public string LicensePlateNumber { get; set; }
    public int AccountOwnerId { get; set; }
    public int AccountOwnerRecordTypeId { get; set; }
    public string AccountOwnerName { get; set; }
    public int ProductId { get; set; }
    public string ProductCode { get; set; }
    public string ProductDescription { get; set; }
    /// <summary>
    /// PickPutQuantity and AllocatedQuantity are decimals while BaseQuantity is an int, so only the
    /// first two can carry fractional amounts.
    /// </summary>
    public decimal PickPutQuantity { get; set; }
    public int BaseQuantity { get; set; }
    public decimal AllocatedQuantity { get; set; }
    public string PickPutProductUomName { get; set; }
    public int PickPutProductUomBaseConversion { get; set; }
    public string HandlingProductUomName { get; set; }
    public int HandlingProductUomBaseConversion { get; set; }
    public string MeasureUomName { get; set; }
    /// <summary>
    /// Only the measure unit conversion is nullable; the pick-put and handling conversions are
    /// plain ints, so a row may lack a measure unit but always has the other two values.
    /// </summary>
    public int? MeasureUomBaseConversion { get; set; }
    public int StorageBinId { get; set; }
    public string StorageBinFullName { get; set; }
    public string Batch { get; set; }
    public string Serial { get; set; }
    public DateTime? DateRequirement { get; set; }
    public string Sscc { get; set; }
    public int? ConsolidationId { get; set; }
}
