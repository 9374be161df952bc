/*
 * Short-backed trailer load statuses whose Display names are short codes such as DEP and CAN.
 * Values rise in the listed order, with gaps of 5 to 20 between them. Cancelled is 99, and no
 * member is 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Freight.TrailerLoads
{
    public enum StatusCode : short
    {
        /// <summary>
        /// At 5, PreAssigned sits below Created, so a numeric sort puts it first.
        /// </summary>
        [Display(Name = "PRE")]
        PreAssigned = 5,
        [Display(Name = "NA")]
        Created = 10,
        [Display(Name = "A")]
        Assigned = 20,
        [Display(Name = "CONF")]
        Confirmed = 30,
        [Display(Name = "DEP")]
        Departed = 50,
        [Display(Name = "AD")]
        Arrived_At_Destination = 70,
        [Display(Name = "DEL")]
        Delivered = 90,
        [Display(Name = "CAN")]
        Cancelled = 99
    }
}
