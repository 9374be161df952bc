/*
 * Workshop stock-on-hand row mirroring the twelve-part detailed stock shape, but every property
 * type resolves to this namespace's own memberless interfaces, so values are not interchangeable.
 */
namespace Obdero.Contracts.Frontend.Stock.GetDetailedWorkshopStockOnHand;

public interface IDetailedWorkshopStockOnHand
{
    IAccountOwner AccountOwner { get; }
    IBaseProductUom BaseProductUom { get; }
    IConsolidation Consolidation { get; }
    IHandlingProductUom HandlingProductUom { get; }
    IHandlingUnitType HandlingUnitType { get; }
    ILicensePlate LicensePlate { get; }
    IMeasureUom MeasureUom { get; }
    IPickPutProductUom PickPutProductUom { get; }
    IProduct Product { get; }
    IPutDocket PutDocket { get; }
    IStorageBin StorageBin { get; }
    IWarehouse Warehouse { get; }
}
