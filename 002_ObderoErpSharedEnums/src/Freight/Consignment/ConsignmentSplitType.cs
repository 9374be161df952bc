/*
 * Gives the kind of split on a consignment, with None (0) as the default.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum ConsignmentSplitType : int
    {
        None = 0,

        /// <summary>
        /// The values 9 and 11 match ConsignmentType.PickupSplit and DeliverySplit, but
        /// ConsignmentType has no member numbered 10 to pair with LinehaulSplit.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Split")]
        PickupSplit = 9,

        [System.ComponentModel.DataAnnotations.Display(Name = "Linehaul Split")]
        LinehaulSplit = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Split")]
        DeliverySplit = 11,
    }
}
