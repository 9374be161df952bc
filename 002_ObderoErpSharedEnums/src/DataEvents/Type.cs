/*
 * Gives the broad category of a data event as int codes 0 to 12, plus 15. No member has 13 or 14,
 * so casting either number gives an unnamed value.
 */
namespace Obdero.ErpShared.Enums.DataEvents
{
    public enum Type : int
    {
        EdiExport = 0,
        RunsheetOrderChanged = 1,
        LinehaulConsoleEvent = 2,
        AllocationsScreenEvent = 3,
        CRMEvent = 4,
        LocalJobTypeUpdated = 5,
        WorkshopEvent = 6,
        AssetEvent = 7,
        PurchaseOrderEvent = 8,
        EmployeeEvent = 9,
        InventoryEvent = 10,
        WebApiEvent = 11,
        TLPlanningPad = 12,
        WharfEvent = 15,
    }
}
