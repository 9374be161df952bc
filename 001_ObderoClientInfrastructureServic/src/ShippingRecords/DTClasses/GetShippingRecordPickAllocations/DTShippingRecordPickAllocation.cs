/*
 * Carries one pick allocation of a shipping record. It holds the product's identity and barcodes,
 * dangerous goods data, three unit-of-measure sets with base conversions, batch, serial and SSCC,
 * the date requirement, weight and cubic, handling unit type, storage bin and warehouse, pick
 * state, and the allocated quantities. DTShippingRecordPickAllocations holds these items and
 * exposes them as IShippingRecordPickAllocation.
 */
using Obdero.ErpShared.Enums.Inventory.Product;
using System;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordPickAllocations;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordPickAllocations
{
    internal class DTShippingRecordPickAllocation : IShippingRecordPickAllocation
    {
        public int PickAllocationId { get; set; }
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// The three GTIN codes (8, 13 and 14 digits) are kept as separate strings, and no format
        /// or check digit test is done here.
        /// </summary>
        public string ProductGtin8 { get; set; }
        public string ProductGtin13 { get; set; }
        public string ProductGtin14 { get; set; }
        public string ProductAttribute { get; set; }
        public int ProductGroupId { get; set; }
        public string ProductGroupName { get; set; }
        public SerialNumberType SerialNumberType { get; set; }
        public string PickInstructions { get; set; }
        /// <summary>
        /// The dangerous goods id is optional, and the UN code and class or division are strings
        /// alongside it.
        /// </summary>
        public int? DangerousGoodsUNCodeId { get; set; }
        public string DangerousGoodsUNCode { get; set; }
        public string DangerousGoodsClassOrDivision { get; set; }
        /// <summary>
        /// The pick-put and handling units each have a non-null id, name and base conversion; only
        /// the measure unit below is nullable.
        /// </summary>
        public int PickPutUomConfigSetId { get; set; }
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public int HandlingProductUomId { get; set; }
        public string HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        /// <summary>
        /// A nullable DateTime paired with a non-null DateRequirementType, unlike the dataset row's
        /// DateTimeOffset and nullable type.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType DateRequirementType { get; set; }
        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        public string HandlingUnitTypeName { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public int WarehouseId { get; set; }
        public int MinimumLeaveQuantityApplied { get; set; }
        /// <summary>
        /// PartPicked and PickedDateTime are set on their own; this class does not keep them
        /// consistent.
        /// </summary>
        public bool PartPicked { get; set; }
        public DateTimeOffset? PickedDateTime { get; set; }
        /// <summary>
        /// The allocation source is given as an id plus a record type id, the same pattern as the
        /// docket account owner.
        /// </summary>
        public int AllocationFromId { get; set; }
        public int AllocationFromRecordTypeId { get; set; }
        /// <summary>
        /// These are two separate int quantities, and nothing here relates
        /// ShippingUnitAllocatedQuantity to AllocatedBaseQuantity.
        /// </summary>
        public int AllocatedBaseQuantity { get; set; }
        public int ShippingUnitAllocatedQuantity { get; set; }
    }
}
