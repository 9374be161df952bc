/*
 * Describes one unit of stock on hand together with every related entity it needs: license plate,
 * owner, warehouse, bin, product, units of measure, handling unit type, put docket and
 * consolidation. Each related entity is stored as a concrete type for setting and reading, and the
 * IDetailedStockOnHand contract reads the same object back through its interface type. Quantities,
 * weight, cube, price and storage age are plain stored values, and the class computes none of
 * them.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;
using Obdero.ErpShared.Enums.Inventory.Product;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTDetailedStockOnHand : IDetailedStockOnHand
    {
        public DTLicensePlate LicensePlate { get; set; }
        /// <summary>
        /// The explicit implementation returns the object held in LicensePlate, so interface
        /// readers see null whenever the concrete property is unset. Every nested object below
        /// follows the same pairing.
        /// </summary>
        ILicensePlate IDetailedStockOnHand.LicensePlate => LicensePlate;

        public DTAccountOwner AccountOwner { get; set; }
        IAccountOwner IDetailedStockOnHand.AccountOwner => AccountOwner;

        /// <summary>
        /// Total and allocated amounts are both whole base-unit counts and are kept as separate
        /// values.
        /// </summary>
        public int BaseQuantity { get; set; }
        public int AllocatedQuantity { get; set; }

        public DTWarehouse Warehouse { get; set; }
        IWarehouse IDetailedStockOnHand.Warehouse => Warehouse;

        public DTStorageBin StorageBin { get; set; }
        IStorageBin IDetailedStockOnHand.StorageBin => StorageBin;

        public DTProduct Product { get; set; }
        IProduct IDetailedStockOnHand.Product => Product;

        public DateTime ReceivedAt { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public string Sscc { get; set; }
        public string ThirdPartyReference { get; set; }
        /// <summary>
        /// Null when the stock carries no date requirement.
        /// </summary>
        public DateTime? DateRequirement { get; set; }
        /// <summary>
        /// Not nullable, so it holds the enum's zero value when never assigned, even while
        /// DateRequirement is null.
        /// </summary>
        public DateRequirementType DateRequirementType { get; set; }
        public string WharfContainerNumber { get; set; }

        public decimal Weight { get; set; }
        public decimal Cubic { get; set; }

        public DTPickPutProductUom PickPutProductUom { get; set; }
        IPickPutProductUom IDetailedStockOnHand.PickPutProductUom => PickPutProductUom;

        public DTHandlingProductUom HandlingProductUom { get; set; }
        IHandlingProductUom IDetailedStockOnHand.HandlingProductUom => HandlingProductUom;

        public DTMeasureUom MeasureUom { get; set; }
        IMeasureUom IDetailedStockOnHand.MeasureUom => MeasureUom;

        public DTBaseProductUom BaseProductUom { get; set; }
        IBaseProductUom IDetailedStockOnHand.BaseProductUom => BaseProductUom;

        public DTHandlingUnitType HandlingUnitType { get; set; }
        IHandlingUnitType IDetailedStockOnHand.HandlingUnitType => HandlingUnitType;

        public DTPutDocket PutDocket { get; set; }
        IPutDocket IDetailedStockOnHand.PutDocket => PutDocket;

        public DTConsolidation Consolidation { get; set; }
        IConsolidation IDetailedStockOnHand.Consolidation => Consolidation;

        /// <summary>
        /// Stored as supplied. Nothing here multiplies it by BaseQuantity.
        /// </summary>
        public decimal StockBaseUomPrice { get; set; }
        /// <summary>
        /// The two storage-age values are independent setters and are not derived from ReceivedAt
        /// here.
        /// </summary>
        public int DaysInStorage { get; set; }
        public int WeeksInStorage { get; set; }
    }
}
