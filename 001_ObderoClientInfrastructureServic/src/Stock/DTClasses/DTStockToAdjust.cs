/*
 * Carries the requested changes for one licence plate in a stock adjustment, implementing
 * IStockToAdjust. Most values are nullable, so a null here stays distinct from an explicit zero or
 * false.
 */
using Obdero.Contracts.Frontend.Stock.AdjustStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockToAdjust : IStockToAdjust
{
    public int LicensePlateId { get; set; } 
    public int? PickPutProductUomId { get; set; }
    public int? HandlingProductUomId { get; set; }
    public int? MeasureUomId { get; set; }
    public int? BaseQuantity { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Cubic { get; set; }
    public bool DoNotRecalculateWeightAndCubic { get; set; }
    /// <summary>
    /// References is keyed by int and is never initialised here, so it is null until a caller sets
    /// it.
    /// </summary>
    public IDictionary<int, string> References { get; set; }
    public bool? Quarantined { get; set; }
    public int? HandlingUnitTypeId { get; set; }
    public decimal? BaseUomPrice { get; set; }
    public string AdjustmentComment { get; set; }
}
