/*
 * Holds one detailed pick allocation row from the detailed search. PickAllocationService
 * deserializes a list of these inside DTPickAllocationSearchResults, and callers read them through
 * IDetailedPickAllocationSearchResult. It is a flat set of settable properties with no logic, so
 * every value is exactly what the response supplied.
 */
using System;
using Obdero.ErpShared.Enums.Inventory.Product;
using Obdero.Contracts.Frontend.PickAllocations.SearchPickAllocations;
using Obdero.ErpShared.Enums.Docket;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses
{
    public class DTPickAllocationSearchResult : IDetailedPickAllocationSearchResult
    {
        #region Properties

        public int Id { get; set; }
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int ProductId { set; get; }
        public string ProductCode { get; set; }
        public string ProductDescription { set; get; }
        public int ProductGroupId { set; get; }
        public string ProductGroupName { set; get; }
        /// <summary>
        /// The pick-put, handling and measure units each come as a triple of id, name and base
        /// conversion; keep the three members together when adding a unit.
        /// </summary>
        public int PickPutProductUomId { get; set; }
        public string PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public int HandlingProductUomId { get; set; }
        public string HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        /// <summary>
        /// Unlike the other two units, the measure unit's id and conversion are nullable, so a row
        /// may carry no measure unit at all.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string MeasureUomName { get; set; }
        public int? MeasureUomBaseConversion { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        /// <summary>
        /// A plain DateTime with no offset, while PickedDateTime and MeasuredDateTime below are
        /// DateTimeOffset values; DateRequirementType is not nullable and always holds some value.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType DateRequirementType { get; set; }
        public string WharfContainerNumber { get; set; }
        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        public int StorageBinId { get; set; }
        public string StorageBinFullName { get; set; }
        public int MinimumLeaveQuantityApplied { get; set; }
        public bool PartPicked { get; set; }
        public DateTimeOffset? PickedDateTime { get; set; }
        public int AllocatedBaseQuantity { get; set; }
        /// <summary>
        /// This id and record type id form the same pair that DTPickAllocationFromDetails carries
        /// in a search request.
        /// </summary>
        public int AllocationFromId { get; set; }
        public int AllocationFromRecordTypeId { get; set; }
        public DateTimeOffset? MeasuredDateTime { get; set; }
        public string MeasuredBy { get; set; }
        public int? DocketId { get; set; }
        public string DocketNumber { get; set; }
        public DocketStatus? DocketStatus { get; set; }
        public DateTime? DocketMovementDate { get; set; }
        public string ProductGtin8 { set; get; }
        public string ProductGtin13 { set; get; }
        public string ProductGtin14 { set; get; }
        public string ProductAttribute { get; set; }
        public SerialNumberType SerialNumberType { set; get; }
        public string PickInstructions { get; set; }
        public int? DangerousGoodsUNCodeId { get; set; }
        public string DangerousGoodsUNCode { get; set; }
        public int WarehouseId { get; set; }
        /// <summary>
        /// Nullable, so any row may lack a price and callers must check for null before using it.
        /// </summary>
        public decimal? BaseUomPrice { get; set; }

        #endregion
    }
}
