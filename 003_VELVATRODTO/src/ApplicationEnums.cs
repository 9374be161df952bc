namespace VELVATRO.DTO {
    /// <summary>
    /// Values are given explicitly and are not all powers of two, so only the values up to 128 can
    /// be combined as flags.
    /// </summary>
    public enum AllocationType {
        None = 0,
        Pickup = 1,
        Delivery = 2,
        LocalJob = 4,
        CrossDock = 8,
        PickupFromDepot = 16,
        Return = 64,
        Relocation = 128,
        DirectJob = 200,
        XDockPUP = 201,
        XDockDEL = 202,
        InterstateJobPUP = 203,
        InterstateJobDEL = 204,
        LocalDropIntoDepot = 301
    }

    public enum BreakType {
        Start,
        Finish
    }

    /// <summary>
    /// Explicit values that match stored numbers. Keep them as they are.
    /// </summary>
    public enum CNPaymentType {
        CashOnPickup = 2,
        CashOnDelivery = 3
    }

    public enum ContainerDoorOrientation {
        Any,
        Front,
        Rear
    }

    public enum DeviceNotificationType {
        APNS,
        FCM
    }
}
