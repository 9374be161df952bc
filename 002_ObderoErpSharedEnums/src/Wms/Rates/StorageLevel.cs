/*
 * Storage levels in the order Row, Bay, Tier, Bin, numbered 0 to 3.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Wms.Rates
{
    public enum StorageLevel
    {
        Row = 0,
        Bay = 1,
        Tier = 2,
        Bin = 3
    }
}
