/*
 * Single option, RateAtNextUOM, coded 100, so 0 names no member.
 */
namespace Obdero.ErpShared.Enums.Wms.Rates
{
    public enum MaxBreakExceeded
    {
        RateAtNextUOM = 100
    }
}
