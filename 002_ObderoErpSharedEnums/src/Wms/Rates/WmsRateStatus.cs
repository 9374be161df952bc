/*
 * WMS rate states rising from 100 to 999 with gaps, so 0 names none.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Wms.Rates
{
    public enum WmsRateStatus
    {
        New = 100,
        Approved = 120,
        Accepted = 170,
        Activated = 200,
        Expired = 800,
        Cancelled = 999
    }
}
