/*
 * Lists the kinds of consignment, numbered from 1. There is no member for 0 or 10, so the default
 * value and 10 both convert to unnamed values.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum ConsignmentType : int
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup")]
        Pickup = 1,

        /// <summary>
        /// The label here is Consignment, so the shown text differs from the member name Freight.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Consignment")]
        Freight = 2,

        Tranship = 3,

        [System.ComponentModel.DataAnnotations.Display(Name = "Tranship Split")]
        TranshipSplit = 4,

        /// <summary>
        /// Split and Tranship have no Display label. PickupSplit (9) and DeliverySplit (11) use the
        /// same numbers as their counterparts in ConsignmentSplitType.
        /// </summary>
        Split = 5,

        [System.ComponentModel.DataAnnotations.Display(Name = "Consignment Template")]
        ConsignmentTemplate = 6,

        [System.ComponentModel.DataAnnotations.Display(Name = "Scheduled Pickup")]
        ScheduledPickup = 7,

        [System.ComponentModel.DataAnnotations.Display(Name = "Quick Quote")]
        QuickQuote = 8,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Split")]
        PickupSplit = 9,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Split")]
        DeliverySplit = 11,

        [System.ComponentModel.DataAnnotations.Display(Name = "Linehaul Booking")]
        LinehaulBooking = 12,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job")]
        Job = 13, // one off task

        [System.ComponentModel.DataAnnotations.Display(Name = "Scheduled Job")]
        ScheduledJob = 14, // scheduled task
    }
}
