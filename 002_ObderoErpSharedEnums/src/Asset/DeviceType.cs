/*
 * Device kinds start at 1, so the default 0 names no member.
 */
namespace Obdero.ErpShared.Enums.Asset;

public enum DeviceType
{
    DRIVER = 1,
    SMART_SCAN
}
