/*
 * Holds one license plate audit row from the search results of LicensePlateAuditService and
 * exposes it through ILicensePlateAudit. It is a flat record of public get/set properties with no
 * behaviour. Each related entity appears as an ID next to its display values: the plate, account
 * owner, product, units of measure, bins, warehouses, docket, job and consolidation. Non-nullable
 * value properties hold their defaults (0, false, default date) when not set, while nullable ones
 * stay null.
 */
using Obdero.Contracts.Frontend.LicensePlateAudits.SearchLicensePlateAudits;
using Obdero.ErpShared.Enums.Docket;
using Obdero.ErpShared.Enums.Inventory.LicensePlate;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits.DTClasses.SearchLicensePlateAudits
{
    /// <summary>
    /// Settable properties let DTLicensePlateAudits fill its list with this concrete type while
    /// callers read it through the interface.
    /// </summary>
    public class DTLicensePlateAudit : ILicensePlateAudit
    {
        public int LicensePlateAuditId { get; set; }
        public AuditJobType JobType { get; set; }
        public int LicensePlateId { get; set; }
        public string? LicensePlateNumber { get; set; }
        /// <summary>
        /// The split, parent and root plate pairs are all nullable, so a row may carry none, some
        /// or all of them alongside the required LicensePlateId.
        /// </summary>
        public int? SplitLicensePlateId { get; set; }
        public string? SplitLicensePlateNumber { get; set; }
        public int? ParentLicensePlateId { get; set; }
        public string? ParentLicensePlateNumber { get; set; }
        public int? RootLicensePlateId { get; set; }
        public string? RootLicensePlateNumber { get; set; }
        /// <summary>
        /// BaseQuantity and BaseRunningTally are two separate ints; this class derives neither from
        /// the other.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int BaseRunningTally { get; set; }
        /// <summary>
        /// The owner ID is stored together with a record type ID, the same pairing used in
        /// DTLicensePlate and DTLicensePlateToCreate.
        /// </summary>
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public string? AccountOwnerName { get; set; }
        /// <summary>
        /// The pick-put and handling units each carry a product-UOM ID, a UOM ID, a name and an
        /// integer base conversion. Only the pick-put unit adds weight and cubic values, as
        /// nullable decimals.
        /// </summary>
        public int PickPutProductUomId { get; set; }
        public int PickPutUomId { get; set; }
        public string? PickPutProductUomName { get; set; }
        public int PickPutProductUomBaseConversion { get; set; }
        public decimal? PickPutProductUomWeight { get; set; }
        public decimal? PickPutProductUomCubic { get; set; }
        public int HandlingProductUomId { get; set; }
        public int HandlingUomId { get; set; }
        public string? HandlingProductUomName { get; set; }
        public int HandlingProductUomBaseConversion { get; set; }
        /// <summary>
        /// All measure unit fields are nullable, unlike the pick-put and handling ones.
        /// </summary>
        public int? MeasureUomId { get; set; }
        public string? MeasureUomName { get; set; }
        public int? MeasureUomBaseFactor { get; set; }
        public int? HandlingUnitTypeId { get; set; }
        public string? HandlingUnitTypeName { get; set; }
        public int ProductId { get; set; }
        public string? ProductCode { get; set; }
        public string? ProductDescription { get; set; }
        public int? ProductGroupId { get; set; }
        public string? ProductGroupName { get; set; }
        public string? ProductAttribute { get; set; }
        public string? ProductGtin13 { get; set; }
        public string? ProductGtin14 { get; set; }
        public string? ProductGtin8 { get; set; }
        public string? ProductDangerousGoodsDivision { get; set; }
        public string? ProductDangerousGoodsPackingGroup { get; set; }
        public string? ProductDangerousGoodsUNCode { get; set; }
        /// <summary>
        /// A non-nullable decimal, so it reads 0 when no value is set.
        /// </summary>
        public decimal StockBaseUomPrice { get; set; }
        public bool IsConsignmentStock { get; set; }
        /// <summary>
        /// Source and destination bin and warehouse are all nullable, so a row may have either
        /// side, both or neither.
        /// </summary>
        public int? SourceStorageBinId { get; set; }
        public string? SourceStorageBinFullName { get; set; }
        public int? SourceWarehouseId { get; set; }
        public string? SourceWarehouseName { get; set; }
        public int? DestinationStorageBinId { get; set; }
        public string? DestinationStorageBinFullName { get; set; }
        public int? DestinationWarehouseId { get; set; }
        public string? DestinationWarehouseName { get; set; }
        public string? Batch { get; set; }
        public string? Serial { get; set; }
        public string? Sscc { get; set; }
        public string? ThirdPartyReference { get; set; }
        /// <summary>
        /// The date and its type are both nullable, and this class sets them independently of each
        /// other.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        public DateRequirementType? DateRequirementType { get; set; }
        public int? DocketId { get; set; }
        public string? DocketNumber { get; set; }
        public string? DocketOrderNumber { get; set; }
        public string? DocketReference { get; set; }
        public string? DocketInvoiceNumber { get; set; }
        public DocketType? DocketType { get; set; }
        public string? AdditionalReferences { get; set; }
        public int? MinimumLeaveQuantityApplied { get; set; }
        public string? AdjustmentComment { get; set; }
        public int? JobId { get; set; }
        public string? JobNumber { get; set; }
        /// <summary>
        /// Kept as an ID plus record type ID pair, in the same way as the account owner.
        /// </summary>
        public int TransactionFromId { get; set; }
        public int TransactionFromRecordTypeId { get; set; }
        public int? AddedToConsolidationId { get; set; }
        public int? RemovedFromConsolidationId { get; set; }
        /// <summary>
        /// Non-nullable, so it holds default(DateTimeOffset) if no value is set.
        /// </summary>
        public DateTimeOffset CompletedAt { get; set; }
        public string? CreatedBy { get; set; }
        public int? WorkshopJobId { get; set; }
        public string? WorkshopJobNumber { get; set; }
        public int? WorkshopPurchaseOrderId { get; set; }
        public string? WorkshopPurchaseOrderNumber { get; set; }
        public string? WharfContainerNumber { get; set; }
        public int? CurrentConsolidationId { get; set; }
        public string? CurrentConsolidationNumber { get; set; }
    }
}
