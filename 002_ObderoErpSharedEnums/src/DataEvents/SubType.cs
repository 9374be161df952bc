/*
 * Gives each detailed kind of data event a fixed integer code, and attaches Display labels from
 * System.ComponentModel.DataAnnotations to many of the members. Values 0 to 146 run without gaps.
 * Later members sit in sparse blocks from 200 up to 10010. Some prefixes cluster: WMS_ members
 * mostly lie between 200 and 401, and Wharf_ members lie between 500 and 513. Every member has an
 * explicit number, so adding a member never shifts another. Changing a number, however, changes
 * which name an existing integer converts to.
 */
namespace Obdero.ErpShared.Enums.DataEvents
{
    /// <summary>
    /// Backed by int, so a cast from any int succeeds even when no member has that number. For
    /// example, (SubType)147 gives an unnamed value, and Enum.IsDefined is the usual way to detect
    /// this.
    /// </summary>
    public enum SubType : int
    {
        /// <summary>
        /// The Display Name is the text that DataAnnotations-aware code reads as the member's
        /// label. Members without the attribute have no such label, so a lookup for them finds
        /// none.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Created Online")]
        EdiExportCreatedOnline = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI PUP Acknowledged")]
        EdiExportPUPAcknowledged = 1,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI PUP Allocated")]
        EdiExportPUPAllocated = 2,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI PUP Completed")]
        EdiExportPUPCompleted = 3,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Manifested")]
        EdiExportManifested = 4,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Linehaul Manifest Arrived")]
        EdiExportLinehaulManifestArrived = 5,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Delivery Allocated")]
        EdiExportDeliveryAllocated = 6,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Delivery Completed")]
        EdiExportDeliveryCompleted = 7,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Scanned POD")]
        EdiExportScannedPOD = 8,

        /// <summary>
        /// Has no Display attribute, unlike the labelled EDI members on either side of it.
        /// </summary>
        FleetAllocation = 9,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI PUP Scheduled Time Confirmed")]
        EdiPUPScheduledTimeConfirmed = 10,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Delivery Scheduled Time Confirmed")]
        EdiDeliveryScheduledTimeConfirmed = 11,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI User Created")]
        CN_EDI_UserCreated = 12,

        [System.ComponentModel.DataAnnotations.Display(Name = "Scanned Into Sending Depot")]
        ScannedIntoSendingDepot = 13,

        [System.ComponentModel.DataAnnotations.Display(Name = "Scanned To Delivery Vehicle Runsheet")]
        ScannedToDeliveryVehicleRunsheet = 14,

        [System.ComponentModel.DataAnnotations.Display(Name = "Linehaul Manifest Departed")]
        LinehaulManifestDeparted = 15,

        [System.ComponentModel.DataAnnotations.Display(Name = "PUP Arrived")]
        PUP_ARRIVED = 16,

        /// <summary>
        /// Its label is the same text as DeliveryArrived (61), so the label alone cannot be turned
        /// back into a single value even though the numbers 17 and 61 differ.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Arrived")]
        DEL_ARRIVED = 17,
        /// <summary>
        /// No member from 18 through 56 has a Display attribute, so only the member name is
        /// available as text for those values.
        /// </summary>
        TrailerLoadCreated = 18,
        TrailerLoadConfirmed = 19,
        TrailerLoadUnconfirmed = 20,
        TrailerLoadDelivered = 21,
        TrailerLoadUpdated = 22,
        TrailerLoadCancelled = 23,
        TrailerLoadEtaUpdated = 24,
        TrailerLoadScheduledDepartureChanged = 25,
        TrailerLoadToZoneChange = 26,
        TrailerLoadToZoneUpdate = 27,
        TrailerLoadDepartedOrigin = 28,
        TLManifestCreated = 29,
        TLManifestConfirmed = 30,
        TLManifestUnconfirmed = 31,
        TLManifestDeparted = 32,
        TLManifestArrived = 33,
        TLManifestAssigned = 34,
        TLManifestToZoneChanged = 35,
        TLManifestFromZoneChanged = 36,
        TLManifestLinehaulCodeChanged = 37,
        TLTrailerAssigned = 38,
        TLArrivedAtDestination = 39,
        TLTrailersDepartedOrigin = 40,
        TLAddedToManifest = 41,
        TLRemovedFromManifest = 42,
        ManifestEtaUpdated = 43,
        ManifestJourneyCancelled = 44,

        TrailerLoadUnArrived = 45,
        VehicleRelocated = 46,
        DriverRelocated = 47,
        TrailerRelocated = 48,
        ContainerRelocated = 49,
        CLContainerAssigned = 50,
        DriverConfirmed = 51,
        PrimeMoverConfirmed = 52,

        MTDManifestStatusChanged = 53,
        MTDManifestUnconfirmed = 54,
        MTDManifestConfirmed = 55,
        MTDManifestPrimeMoverChanged = 56,

        /// <summary>
        /// Every member from 57 through 75 has a Display label.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Job Created")]
        PickupJobCreated = 57,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Arrived")]
        PickupArrived = 58,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Completed")]
        PickupCompleted = 59,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job Cancelled")]
        JobCancelled = 60,

        /// <summary>
        /// Shares the label Delivery Arrived with DEL_ARRIVED, so a reverse lookup by text is
        /// ambiguous between 17 and 61.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Arrived")]
        DeliveryArrived = 61,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Completed")]
        DeliveryCompleted = 62,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job Allocated")]
        JobsAllocated = 63,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job Unallocated")]
        JobsUnallocated = 64,

        [System.ComponentModel.DataAnnotations.Display(Name = "Trailer Allocated")]
        TrailerAllocated = 65,

        [System.ComponentModel.DataAnnotations.Display(Name = "Trailer Unallocated")]
        TrailerUnallocated = 66,

        [System.ComponentModel.DataAnnotations.Display(Name = "Consignment Arrived At Depot")]
        ConsignmentArrivedAtDepot = 67,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickups Confirmed")]
        PickupsConfirmed = 68,

        [System.ComponentModel.DataAnnotations.Display(Name = "XDock Changed")]
        XDockChanged = 69,

        [System.ComponentModel.DataAnnotations.Display(Name = "XDock Ready")]
        XDockReady = 70,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickups Bumped")]
        PickupsBumped = 71,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job Rebooked")]
        JobRebooked = 72,

        [System.ComponentModel.DataAnnotations.Display(Name = "Consignment Validated")]
        ConsignmentValidated = 73,

        [System.ComponentModel.DataAnnotations.Display(Name = "Fleet Branch Changed")]
        FleetBranchChanged = 74,

        [System.ComponentModel.DataAnnotations.Display(Name = "Standard Manifest Arrived")]
        StdManifestArrived = 75,

        TLManifestCancelled = 76,

        DriverClockInOut = 77,

        /// <summary>
        /// Still named and numbered 78, so an integer 78 converts to this member rather than to an
        /// unnamed value.
        /// </summary>
        EdiExportFutile_Obsolete = 78,

        /// <summary>
        /// Although prefixed WMS_, this member sits at 79 inside the unbroken run, apart from the
        /// WMS_ members that start at 200.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Docket Confirmed")]
        WMS_DocketConfirm = 79,

        /// <summary>
        /// Members 80 through 110 carry no Display attribute.
        /// </summary>
        AllocationsRunVehicleChanged = 80,

        CRMDebtorCreated = 81,

        CRMDebtorUpdated = 82,

        CRMAccountContactCreated = 83,

        CRMAccountContactUpdated = 84,

        IssueCreated = 85,

        IssueAssigned = 86,

        IssueApproved = 87,

        IssueDismissed = 88,

        IssueCompleted = 89,

        IssueModified = 90,

        JobCreated = 91,

        JobActive = 92,

        JobCompleted = 93,

        JobModified = 94,

        ServiceCreated = 95,

        ServiceModified = 96,

        PartModified = 97,

        AssetCreated = 98,

        AssetMeterReading = 99,

        AssetModified = 100,

        PurchaseOrderCreated = 101,

        PurchaseOrderApproved = 102,

        PurchaseOrderCompleted = 103,

        EmployeeCreated = 104,

        EmployeeApproved = 105,

        EmployeeTerminated = 106,

        EmployeeRelocated = 107,

        EmployeeModified = 108,

        ProductReserved = 109,

        ProductPicked = 110,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Unarrived")]
        DeliveryUnarrived = 111,

        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Unarrived")]
        PickupUnarrived = 112,

        TLManifestInstructionsChanged = 113,

        /// <summary>
        /// These names use the spelling EDIExport rather than EdiExport. Enum.Parse is
        /// case-sensitive unless told otherwise, so string matching must use the casing exactly as
        /// written.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Updated Timeslot")]
        EDIExportUpdatedTimeslot = 114,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Updated Delivery RequiredDateTime")]
        EDIExportUpdatedDeliveryRequiredDateTime = 115,

        [System.ComponentModel.DataAnnotations.Display(Name = "EdI PUP Signed By Name")]
        EdiExportPUPSignedByName = 116,

        [System.ComponentModel.DataAnnotations.Display(Name = "PUP Futile")]
        EdiExportPUPFutile = 117,

        [System.ComponentModel.DataAnnotations.Display(Name = "Delivery Futile")]
        EdiExportDeliveryFutile = 118,

        [System.ComponentModel.DataAnnotations.Display(Name = "EdI Deliverd To Name")]
        EdiExportDeliveredToName = 119,

        /// <summary>
        /// Members 113 and 120 through 146 have no Display attribute.
        /// </summary>
        ConsignmentPUDSplitChanges = 120,

        AllocationsJobUpdated = 121,

        PickupLegArrived = 122,

        PickupLegCompleted = 123,

        DeliveryLegArrived = 124,

        DeliveryLegCompleted = 125,

        PreAllocatedToFleet = 126,

        PreAllocationRemoved = 127,
        RunsheetCreated = 128,

        JobsEscalated = 129,

        RunsheetCancelled = 130,

        RunsheetFleetChanged = 131,

        LinehaulConsignmentCreated = 132,

        LinehaulConsignmentAssigned = 133,

        LinehaulConsignmentRemoved = 134,

        LinehaulConsignmentMoved = 135,

        TrailerLoadRebooked = 136,

        ConsignmentCancelled = 137,

        FleetArrivedAtSendingDepot = 138,

        DivisionChanged = 139,

        ConsignmentTrailerUpdated = 140,

        FleetDriverAssigned = 141,

        RunsheetDriverChanged = 142,

        LocalDroppedInToDepotConsignmentCreated = 143,

        LinehaulConsignmentUpdated = 144,

        DropDepotFreightFirstChanged = 145,

        ConsignmentBumped = 146,

        /// <summary>
        /// This is the first value after 146. From here on the numbers are sparse, so 147 to 199
        /// and every later gap convert to unnamed values.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Docket Reference Updated")]
        WMS_DocketReferenceUpdated = 200,

        [System.ComponentModel.DataAnnotations.Display(Name = "Docket Picked")]
        WMS_DocketPicked = 205,

        [System.ComponentModel.DataAnnotations.Display(Name = "Docket Pickup Complete")]
        WMS_DocketPickupComplete = 210,

        [System.ComponentModel.DataAnnotations.Display(Name = "Created Via WMS")]
        WMS_CreatedConsignment = 211,

        /// <summary>
        /// EDIExportInvoice and SubbieFleetAllocation, in the 300 block, have no label, while the
        /// other members there do.
        /// </summary>
        EDIExportInvoice = 300,

        [System.ComponentModel.DataAnnotations.Display(Name = "EDI Export PUP Rebooked")]
        EDIExportPUPRebooked = 350,

        SubbieFleetAllocation = 375,

        [System.ComponentModel.DataAnnotations.Display(Name = "Created Online/EDI")]
        WMS_CreatedOnlineEDI = 380,

        [System.ComponentModel.DataAnnotations.Display(Name = "User Created")]
        WMS_UserCreated = 400,

        [System.ComponentModel.DataAnnotations.Display(Name = "Docket Cancelled")]
        WMS_Docket_Cancelled = 401,

        /// <summary>
        /// None of the Wharf_ members has a Display label, and the values 504 to 509 are unused.
        /// </summary>
        Wharf_MovementCreated = 500,        // Wharf_Movement - Create
        Wharf_MovementModified = 501,       // Wharf_Movement - Field Changed
        Wharf_MovementActivated = 502,      // Wharf_Movement - Activated
        Wharf_MovementDeleted = 503,

        Wharf_CPACreated = 510,             // Wharf_CPA - Created
        Wharf_CPAModified = 511,            // Wharf_CPA - Field Changed
        Wharf_CPAActivated = 512,           // Wharf_CPA - Activated

        Wharf_JobModified = 513,            // Wharf_MasterJob

        EDILogEvent = 800,

        /// <summary>
        /// PickupUncompleted has a label but DeliveryUncompleted does not, and the values 802 to
        /// 804 are unused.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Pickup Uncompleted")]
        PickupUncompleted = 801,

        DeliveryUncompleted = 805,

        /// <summary>
        /// The 900 to 905 block runs without gaps and carries no labels.
        /// </summary>
        TrailerLoadConsignmentUpdated = 900,

        DeliverySplitCreated = 901,

        LinehaulSplitCreated = 902,

        LinehaulSplitCancelled = 903,

        TrailerLoadPlanChanged = 904,

        ConsignmentDepotDeliverChanged = 905,

        ShippingRecordConsignmentCreated = 1000,

        /// <summary>
        /// Values 10000 to 10010 run without gaps, and JobDataChanged is the only one of them with
        /// a Display label.
        /// </summary>
        WebApiJobAllocateReceived = 10000,

        WebApiJobAllocateAcknowledged = 10001,

        WebApiJobUnallocateReceived = 10002,

        WebApiJobUnallocateAcknowledged = 10003,

        [System.ComponentModel.DataAnnotations.Display(Name = "Job Data Changed")]
        JobDataChanged = 10004,

        WebApiDeviceBackgroundChanged = 10005,

        WebApiHeartBeatResponse = 10006,

        DisplayJobsAfterTomorrowTimeChanged = 10007,

        FleetDeviceChanged = 10008,

        ForceLogoutApp = 10009,

        JobHeldReleased = 10010,
    }
}
