using Obdero.Contracts.Frontend.Dockets.GetDocketDetailedPickAllocations;
using Obdero.ErpShared.Enums.Inventory.Product;
using Obdero.ErpShared;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations
{
    /// <summary>
    /// DTO for a detailed pick allocation of a docket.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DTDocketDetailedPickAllocation : IDocketDetailedPickAllocation
    {
        /// <inheritdoc cref="IDocketDetailedPickAllocation.AllocationId" />
        public int AllocationId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.LicensePlateId" />
        public int LicensePlateId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.LicensePlateNumber" />
        public string LicensePlateNumber { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductId" />
        public int ProductId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductCode" />
        public string ProductCode { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductDescription" />
        public string ProductDescription { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickPutUomConfigSetId" />
        public int PickPutUomConfigSetId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickPutProductUomId" />
        public int PickPutProductUomId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickPutProductUomName" />
        public string PickPutProductUomName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickPutProductUomBaseConversion" />
        public int PickPutProductUomBaseConversion { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.HandlingProductUomId" />
        public int HandlingProductUomId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.HandlingProductUomName" />
        public string HandlingProductUomName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.HandlingProductUomBaseConversion" />
        public int HandlingProductUomBaseConversion { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MeasureUomId" />
        public int? MeasureUomId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MeasureUomName" />
        public string MeasureUomName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MeasureUomBaseConversion" />
        public int? MeasureUomBaseConversion { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.Batch" />
        public string Batch { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.Serial" />
        public string Serial { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.Sscc" />
        public string Sscc { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ThirdPartyReference" />
        public string ThirdPartyReference { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.DateRequirement" />
        public DateTime? DateRequirement { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.WharfContainerNumber" />
        public string WharfContainerNumber { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.DateRequirementType" />
        public DateRequirementType DateRequirementType { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.Weight" />
        public decimal Weight { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.Cubic" />
        public decimal Cubic { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.HandlingUnitTypeId" />
        public int? HandlingUnitTypeId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.HandlingUnitTypeName" />
        public string HandlingUnitTypeName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StorageBinId" />
        public int StorageBinId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StorageBinFullName" />
        public string StorageBinFullName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StorageBinFullOrder" />
        public string StorageBinFullOrder { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StorageBinFullOrderV2" />
        public LocationFullOrder StorageBinFullOrderV2 { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MinimumLeaveQuantityApplied" />
        public int MinimumLeaveQuantityApplied { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PartPicked" />
        public bool PartPicked { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickedDateTime" />
        public DateTimeOffset? PickedDateTime { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.AllocationFromId" />
        public int AllocationFromId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.AllocationFromRecordTypeId" />
        public int AllocationFromRecordTypeId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MeasuredDateTime" />
        public DateTimeOffset? MeasuredDateTime { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.MeasuredBy" />
        public string MeasuredBy { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.AllocatedBaseQuantity" />
        public int AllocatedBaseQuantity { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductGtin8" />
        public string ProductGtin8 { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductGtin13" />
        public string ProductGtin13 { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductGtin14" />
        public string ProductGtin14 { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductAttribute" />
        public string ProductAttribute { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductGroupId" />
        public int ProductGroupId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.ProductGroupName" />
        public string ProductGroupName { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.SerialNumberType" />
        public SerialNumberType SerialNumberType { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.PickInstructions" />
        public string PickInstructions { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.DangerousGoodsUNCodeId" />
        public int? DangerousGoodsUNCodeId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.DangerousGoodsUNCode" />
        public string DangerousGoodsUNCode { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.WarehouseId" />
        public int WarehouseId { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StockQuarantined" />
        public bool StockQuarantined { get; set; }
        /// <inheritdoc cref="IDocketDetailedPickAllocation.StorageBinQuarantined" />
        public bool StorageBinQuarantined { get; set; }
    }
}
