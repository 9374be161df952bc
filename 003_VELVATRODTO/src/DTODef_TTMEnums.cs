/*
 * Shared enums for the DTOs: a three-state DefBool, allocation types, completion statuses, payment
 * types, and container door orientations and types whose text form comes from EnumMember values.
 */
using System.Runtime.Serialization;

namespace VELVATRO.DTO {
    /// <summary>
    /// Default is member 0, so it is the value an unset DefBool holds.
    /// </summary>
    public enum DefBool {
        Default,
        Yes,
        No
    }

    
    /// <summary>
    /// Values are numbered explicitly. AllocatedJob treats Delivery, XDockDEL, InterstateJobDEL and
    /// LocalDropIntoDepot as deliveries and LocalJob and DirectJob as both, so renumbering changes
    /// that classification.
    /// </summary>
    public enum AllocationType {
        Pickup = 0,
        Delivery = 1,
        LocalJob = 2,
        DirectJob = 3,
        Runsheet = 4,
        SplitedTransfer = 5,
        InterCon = 6,
        Empty = 7,
	    LineHaul = 8,
        DriverTransfer = 9,
        Tailgate = 10,
        XDockPUP = 11,
        XDockDEL = 12,
        InterstateJob = 13,
        InterstateJobPUP = 14,
        InterstateJobDEL = 15,
        LocalDropIntoDepot = 16
    }

    /// <summary>
    /// Members are not in numeric order. AllocatedJob.PickupOrDelivery tests CompletionStatus
    /// against 21, so 21, 22 and 31 count as past pickup while 11, 12 and 15 do not.
    /// </summary>
    public enum JobCompletionStatus {
        Nothing = 0,
        UnloadComplete = 11,
        PickupComplete = 21,
        ReloadComplete = 12,
        DeliveryComplete = 22,
        XDockReloadComplete = 15,
        DirectComplete = 31
    }

    public enum CNPaymentType {
        NOT_APPLICABLE = 0,
        CREDIT = 1,
        RECEIVER_PREPAID = 2,
        SENDER_PREPAID = 3,
        COD = 4,
        PINPAY = 5,
        OVER_THE_COUNTER = 6,
        RECEIVER_CASH_ON_DELIVERY = 7,
        RECEIVER_TO_ARRANGE = 8,
        SENDER_CASH_ON_DELIVERY = 9,
        SENDER_TO_ARRANGE = 10
    }

    /// <summary>
    /// A serializer that honours EnumMember writes DoorIn and DoorOut instead of the member names;
    /// numbering starts at 1, so 0 is not a named member.
    /// </summary>
    public enum ContainerDoorOrientation {
        [EnumMember(Value = "DoorIn")]
        DoorsInside = 1,
        [EnumMember(Value = "DoorOut")]
        DoorsOutside = 2
    }

    /// <summary>
    /// The short codes are given as EnumMember values on each member.
    /// </summary>
    public enum ContainerTypes {
        /// <summary>
        /// Numbering starts at 1; Containers.ContainerType holds a plain string rather than this
        /// enum.
        /// </summary>
        [EnumMember(Value = "LO")]
        LoadOnly = 1,
        [EnumMember(Value = "LO/RTS")]
        LoadOnlyRetainedToSender = 2,
        [EnumMember(Value = "LO/UCL")]
        LoadOnlyUnloadedCarrierLoaded = 3,
        [EnumMember(Value = "LO/UD")]
        LoadOnlyUnloadSecondary = 4,
        [EnumMember(Value = "UO/CL")]
        UnloadOnlyCarrierLoaded = 5,
        [EnumMember(Value = "UO/GSP")]
        UnloadOnlyGroupStuffPickUp = 6,
        [EnumMember(Value = "UO/LPC")]
        UnloadOnlyLoadPartConsume = 7,
        [EnumMember(Value = "UO/LUD")]
        UnloadOnlyLoadSecondary = 8,
        [EnumMember(Value = "UO/LUD-M")]
        UnloadOnlyLoadSecondaryMail = 9,
        [EnumMember(Value = "UO/AS")]
        UnloadOnlySeaFreight = 10,
        [EnumMember(Value = "UO/CROSS")]
        UnloadOnlyCross = 11,
        [EnumMember(Value = "UO/IX")]
        UnloadOnlyInterExport = 12,
        [EnumMember(Value = "UO/REM")]
        UnloadOnlyRemain = 13
    }
}
