/*
 * Describes one licence-plate stock row for workshop stock on hand. It nests objects for the
 * plate, owner, warehouse, bin, product, four units of measure, handling unit type, put docket and
 * consolidation, beside quantities, dates, tracking fields and prices. Each nested object is
 * exposed twice: as a public property of its concrete DT type, and as an explicit interface member
 * that returns that same instance as the contract type. A nested object left null therefore also
 * reads as null through the interface.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.GetDetailedWorkshopStockOnHand;

public class DTDetailedWorkshopStockOnHand : IDetailedWorkshopStockOnHand
{
    public DTLicensePlate LicensePlate { get; set; }
    ILicensePlate IDetailedWorkshopStockOnHand.LicensePlate => LicensePlate;

    public DTAccountOwner AccountOwner { get; set; }
    IAccountOwner IDetailedWorkshopStockOnHand.AccountOwner => AccountOwner;

    /// <summary>
    /// BaseQuantity and AllocatedQuantity are both ints held side by side; no field here holds
    /// their difference.
    /// </summary>
    public int BaseQuantity { get; set; }
    public int AllocatedQuantity { get; set; }
    public DTWarehouse Warehouse { get; set; }
    IWarehouse IDetailedWorkshopStockOnHand.Warehouse => Warehouse;

    public DTStorageBin StorageBin { get; set; }
    IStorageBin IDetailedWorkshopStockOnHand.StorageBin => StorageBin;

    public DTProduct Product { get; set; }
    IProduct IDetailedWorkshopStockOnHand.Product => Product;

    /// <summary>
    /// ReceivedAt is non-nullable, while DateRequirement below is nullable and is paired with a
    /// DateRequirementType.
    /// </summary>
    public DateTime ReceivedAt { get; set; }
    public string Batch { get; set; }
    public string Serial { get; set; }
    public string Sscc { get; set; }
    public string ThirdPartyReference { get; set; }
    public DateTime? DateRequirement { get; set; }
    public DateRequirementType DateRequirementType { get; set; }
    public decimal Weight { get; set; }
    public decimal Cubic { get; set; }
    public DTPickPutProductUom PickPutProductUom { get; set; }
    IPickPutProductUom IDetailedWorkshopStockOnHand.PickPutProductUom => PickPutProductUom;

    public DTHandlingProductUom HandlingProductUom { get; set; }
    IHandlingProductUom IDetailedWorkshopStockOnHand.HandlingProductUom => HandlingProductUom;

    public DTMeasureUom MeasureUom { get; set; }
    IMeasureUom IDetailedWorkshopStockOnHand.MeasureUom => MeasureUom;

    public DTBaseProductUom BaseProductUom { get; set; }
    IBaseProductUom IDetailedWorkshopStockOnHand.BaseProductUom => BaseProductUom;

    public DTHandlingUnitType HandlingUnitType { get; set; }
    IHandlingUnitType IDetailedWorkshopStockOnHand.HandlingUnitType => HandlingUnitType;

    public DTPutDocket PutDocket { get; set; }
    IPutDocket IDetailedWorkshopStockOnHand.PutDocket => PutDocket;

    public DTConsolidation Consolidation { get; set; }
    IConsolidation IDetailedWorkshopStockOnHand.Consolidation => Consolidation;

    /// <summary>
    /// Days and weeks in storage arrive as two separate ints; nothing here derives either from the
    /// other or from ReceivedAt.
    /// </summary>
    public int DaysInStorage { get; set; }
    public int WeeksInStorage { get; set; }
    public int MasterProductId { get; set; }
    public string MasterProductCode { get; set; }
    public string MasterProductDescription { get; set; }
    public bool Warranty { get; set; }
    public bool ConsignmentStock { get; set; }
    public int MinimumBaseQuantity { get; set; }
    public int ReOrderBaseQuantity { get; set; }
    /// <summary>
    /// Prices come from three places: BaseUomPrice, StockBaseUomPrice and the Price on
    /// BaseProductUom, each set on its own.
    /// </summary>
    public decimal BaseUomPrice { get; set; }
    public decimal StockBaseUomPrice { get; set; }
}
