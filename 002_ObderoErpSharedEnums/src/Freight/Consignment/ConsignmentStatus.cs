/*
 * Lists the operational states of a consignment as short values from 0 to 58. Pickup-related
 * members take the low numbers, followed by loading, manifest and depot members, with delivery
 * members last.
 */
namespace Obdero.ErpShared.Enums.Freight.Consignment
{
    public enum ConsignmentStatus : short
    {
        /// <summary>
        /// The default 0 is QuickQuote, not New, so a zero-initialised status reads as Quick Quote.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Quick Quote")]
        QuickQuote = 0,

        New = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "Awaiting Pickup Confirmation")]
        AwaitingPickupConfirmation = 5,

        [System.ComponentModel.DataAnnotations.Display(Name = "Awaiting Pickup Allocation")]
        AwaitingPickupAllocation = 7,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Allocated")]
        PickupAllocated = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Acknowledged")]
        PickupAcknowledged = 12,

        [System.ComponentModel.DataAnnotations.Display(Name = "Arrived at Sender")]
        ArrivedAtSender = 15,

        [System.ComponentModel.DataAnnotations.Display(Name = "On Dock at Sender")]
        OnDockAtSender = 19,

        [System.ComponentModel.DataAnnotations.Display(Name = "Departed Sender")]
        DepartedSender = 21,

        /// <summary>
        /// FutilePickup (22) sits among the pickup numbers, so a range test such as 5 &lt;= status
        /// &lt; 25 includes it. FutileDelivery (58) is the highest value, so status &gt;=
        /// DeliveryAllocated includes it too.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Futile Pickup")]
        FutilePickup = 22,

        [System.ComponentModel.DataAnnotations.Display(Name = "Arrived at Sending Depot")]
        ArrivedAtSendingDepot = 23, // dock to dock

        /// <summary>
        /// AwaitingPickup is numbered 24, after ArrivedAtSendingDepot (23), so numeric order does
        /// not group it with the awaiting states at 5 and 7.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Awaiting Pickup")]
        AwaitingPickup = 24,

        /// <summary>
        /// New, Unshipped and Loaded are the only members without a Display label.
        /// </summary>
        Unshipped = 25,

        Loaded = 30,

        [System.ComponentModel.DataAnnotations.Display(Name = "Manifested Pending Arrival")]
        ManifestedPendingArrival = 40,

        [System.ComponentModel.DataAnnotations.Display(Name = "Arrived at Receiving Depot")]
        ArrivedAtReceivingDepot = 47,

        [System.ComponentModel.DataAnnotations.Display(Name = "With Forwarding Carrier")]
        WithForwardingCarrier = 48,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Allocated")]
        DeliveryAllocated = 50,

        [System.ComponentModel.DataAnnotations.Display(Name = "Arrived at Receiver")]
        ArrivedAtReceiver = 52, // dock to dock

        [System.ComponentModel.DataAnnotations.Display(Name = "On Dock at Receiver")]
        OnDockAtReceiver = 54,

        [System.ComponentModel.DataAnnotations.Display(Name = "Departed Receiver")]
        DepartedReceiver = 56,

        [System.ComponentModel.DataAnnotations.Display(Name = "Futile Delivery")]
        FutileDelivery = 58,
    }
}
