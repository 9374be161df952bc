/*
 * Free storage counted in periods (0) or in days (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Wms.Rates
{
    public enum StorageFreeType
    {
        Periods = 0,
        Days = 1
    }
}
