/*
 * Carries a host report: machine name and IP, the host's current timestamp, API and database
 * versions, database error and settings message text, an ErpApiService value, and a StaticSettings
 * object. StaticSettings is a flat set of feature switches plus a few numbers, strings and a
 * prefix list, with no logic of its own. Members the sender leaves unset keep their C# defaults:
 * false, zero or null.
 */
using System;

namespace VELVATRO.DTO {
        public class HostInformation {
            public String   HostMachine { get; set; }

            public String   HostIP { get; set; }

            public DateTime CurrentTimestamp { get; set; }

            public String   APIVersion { get; set; }

            public String   DBVersion { get; set; }

            /// <summary>
            /// The Obsolete attribute makes any code that uses this property raise a compiler
            /// warning; the company name is also carried in Settings.CompanyName.
            /// </summary>
            [Obsolete("ClientName has historically been populated with Company Name which is an entity specific detail. See StaticSettings.CompanyName instead")]
            public String   ClientName { get; set; }

            public String   DBErrorMessage { get; set; }

            public String   SettingsMessage { get; set; }

            public String   ErpApiService { get; set; }

            /// <summary>
            /// Settings is a reference and may be null, so check it before reading any switch.
            /// </summary>
            public StaticSettings Settings { get; set; }
    }

    public class StaticSettings {
        public string CompanyName { get; set; }

        public bool VlinkLoggingDisabled { get; set; }

        public bool SSCANConsecutiveCNScanningDisabled { get; set; }

        public bool OnlyDisplayOldestActiveRunsheet { get; set; }

        /// <summary>
        /// The SmartSCAN group: SmartSCANIdleTimeout is a plain integer whose unit is not fixed by
        /// this class, and the rest are on/off switches.
        /// </summary>
        public bool SmartSCANEnabled { get; set; }
        public int SmartSCANIdleTimeout { get; set; }
        public bool SmartSCANDisablePUPAutoComplete { get; set; }
        public bool SmartSCANAllowSplitsAfterArrivingAtReceivingDepot { get; set; }
        public bool SmartSCANAutoArriveManifest { get; set; }

        public bool PUDScanningEnabled { get; set; }

        public bool ProductReadingsEnabled { get; set; }

        /// <summary>
        /// FreightLPNPrefixList is not initialised here, so it may be null as well as empty.
        /// </summary>
        public System.Collections.Generic.List<System.String> FreightLPNPrefixList { get; set; }

        public Boolean AlwaysCapturePickupSignatures { get; set; }

        public Boolean LinehaulSplitsEnabled { get; set; }

        public Boolean LinehaulConsoleEnabled { get; set; }

        public Boolean AllowCustomLpnBarcodes { get; set; }
        
        /// <summary>
        /// ParseBarcodeFailBehaviour is a free string rather than an enum, so its allowed values
        /// are not enforced by the type.
        /// </summary>
        public String ParseBarcodeFailBehaviour { get; set; }

        public Boolean WeightAsKgs { get; set; }

        public Boolean AllowMultiComplete { get; set; }

        public Boolean PromptForPODImage { get; set; }
        
        public Boolean PromptForJDBarcodeScanning { get; set; }
        
        public Boolean PromptForMeterReading { get; set; }

        public Boolean AllowStandby { get; set; }

        public Boolean AllowDriverBreak { get; set; }

        public Boolean LoadRunsheets { get; set; }

        public Boolean FreightScanEnabled { get; set; }

        public Boolean DisableHomeScreenLoadScanning { get; set; }

        public Boolean ShowDeliveryCompletionOptions { get; set; }

        public Boolean ForcePhotoCaptureOnDelivery { get; set; }

        public Boolean ForceArrivalBeforeCompletion { get; set; }

        public Boolean ShowRubbishRemovedOption { get; set; }

        /// <summary>
        /// GpsUpdateFrequency is an Int32 with no unit or range given here.
        /// </summary>
        public Int32 GpsUpdateFrequency { get; set; }

        public bool ForceFleetSelectionOnLogin { get; set; }

        public Boolean IsWorkshopLicensed { get; set; }

        public int FirstWorkshopBranchId { get; set; }

        public Boolean CaptureFridgeTemps { get; set; }

        public Boolean LocalArrivedAtDepotButton { get; set; }

        public Boolean IsAdvancedMapAPI { get; set; }

        public Boolean DriverTravelTimes { get; set; }

        public Boolean LinkBarcodedPackagesToDetailLines { get; set; }

        public Boolean DisallowFutile { get; set; }

        public Boolean AllowDriverEdit { get; set; }

        /// <summary>
        /// Linehaul and local scan-to-validate are separate switches, and the two odometer prompts
        /// below are split the same way by fleet kind.
        /// </summary>
        public Boolean LinehaulScanToValidateOnly { get; set; }
        public Boolean LocalScanToValidateOnly { get; set; }
        public Boolean IsLicensePlateManagementOn { get; set; }
        public bool LinkConsignmentsOnPickup { get; set; }
        public bool ShowDriverRequirements { get; set; }

        public bool DisplayChepLoscamBalance { get; set; }
        public bool EditChepLoscamBalance { get; set; }

        public Boolean PromptForOdometerLocalFleet { get; set; }
        public Boolean PromptForOdometerLinehaulFleet { get; set; }

        public bool LoadViaMissingItems { get; set; }
    }
}
