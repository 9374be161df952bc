/*
 * Kinds of freight subcontractor, 0 to 5, with Multi as the default 0; only the two-word members
 * carry Display names with spaces.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Freight.Subcontractor
{
    public enum SubcontractorType
    {
        Multi = 0,
        Delivery = 1,
        Subcontractor = 2,
        [Display(Name = "Tow Operator")]
        TowOperator = 3,
        [Display(Name = "Freight Forwarder")]
        FreightForwarder = 4,
        Rail = 5
    }
}
