/*
 * Shipping record states coded 0, 100 and 999; only ConsignmentCreated has a Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Wms.FreightConsolidation
{
    public enum ShippingRecordStatus
    {
        New = 0,
        [Display(Name = "Consignment Created")]
        ConsignmentCreated = 100,
        Cancelled = 999
    }
}
