/*
 * Whether the value is calculated as a percent (0) or in days (1).
 */
namespace Obdero.ErpShared.Enums.Wms.MinimumLifeOnReceipt
{
    public enum MlorCalculatedByType
    {
        Percent = 0,
        Day = 1
    }
}
