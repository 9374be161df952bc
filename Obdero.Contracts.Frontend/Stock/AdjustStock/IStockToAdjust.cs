/*
 * One stock adjustment keyed by a required LicensePlateId; every other value except the
 * recalculation flag is nullable or a reference type.
 */
using System.Collections.Generic;
namespace Obdero.Contracts.Frontend.Stock.AdjustStock;

public interface IStockToAdjust
{
    int LicensePlateId { get; }
    int? PickPutProductUomId { get; }
    int? HandlingProductUomId { get; }
    int? MeasureUomId { get; }
    int? BaseQuantity { get; }
    decimal? Weight { get; }
    decimal? Cubic { get; }
    bool DoNotRecalculateWeightAndCubic { get; }
    /// <summary>
    /// References maps integer keys to string values.
    /// </summary>
    IDictionary<int, string> References { get; }
    bool? Quarantined { get; }
    int? HandlingUnitTypeId { get; }
    decimal? BaseUomPrice { get; }
    string AdjustmentComment { get; }
}
