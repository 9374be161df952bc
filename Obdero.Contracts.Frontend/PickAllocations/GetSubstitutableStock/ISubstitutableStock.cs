/*
 * Describes one stock line available for substitution: plate, bin, product, batch, serial, SSCC,
 * quantities and three UOM levels with base conversions.
 */
using System;
using Obdero.ErpShared.Enums.Inventory.Product;

namespace Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;

public interface ISubstitutableStock
{
    int AllocatedBaseQuantity { get; }
    int BaseQuantity { get; }
    string Batch { get; }
    DateTime? DateRequirement { get; }
    /// <summary>
    /// DateRequirementType comes from the shared ERP inventory product enums.
    /// </summary>
    DateRequirementType DateRequirementType { get; }
    int HandlingProductUomBaseConversion { get; }
    int HandlingProductUomId { get; }
    string HandlingProductUomName { get; }
    int LicensePlateId { get; }
    string LicensePlateNumber { get; }
    bool LocationQuarantined { get; }
    /// <summary>
    /// Measure UOM id and conversion are nullable, while the handling and pick/put UOM values are
    /// not.
    /// </summary>
    int? MeasureUomBaseConversion { get; }
    int? MeasureUomId { get; }
    string MeasureUomName { get; }
    int PickPutProductUomBaseConversion { get; }
    int PickPutProductUomId { get; }
    string PickPutProductUomName { get; }
    int ProductId { get; }
    string Serial { get; }
    string Sscc { get; }
    bool StockQuarantined { get; }
    string StorageBinFullName { get; }
    int StorageBinId { get; }
}
