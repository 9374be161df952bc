/*
 * Returns everything a device needs after driver login: identity ids and names, fleet, depot and
 * branch details, update and API information, map keys, and a large set of feature flags. A group
 * of long "LastUpdated" values matches the long stamps on the list DTOs, such as
 * CannedTextMessages and FreightProducts. Negative integer constants sit alongside the data as
 * result codes.
 */
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class DriverLoginResponse
    {
        /// <summary>
        /// Result codes share values: DEVICE_NOT_LINKED_TO_FLEET and MOBILITY_DEVICE_NOT_FOUND are
        /// both -1, so comparing against either matches the same number.
        /// </summary>
        public const int DEVICE_NOT_LINKED_TO_FLEET = -1;
        public const int REQUEST_FLEET_ON_LOGIN = -99;
        /// <summary>
        /// FLEET_NOT_LINKED_CURRENT_DEVICE and FLEET_NOT_FOUND are both -999, so a -999 equals both
        /// constants and the value alone doesn't tell them apart.
        /// </summary>
        public const int FLEET_NOT_LINKED_CURRENT_DEVICE = -999;
        public const int FLEET_NOT_FOUND = -999;
        public const int MOBILITY_DEVICE_NOT_FOUND = -1;
        public const int MOBILITY_DEVICE_NOT_LICENSED = -2;

        public bool ForcePhotoCaptureOnDelivery { get; set; }
        public bool ForceArrivalBeforeCompletion { get; set; }
        public string APIVersion { get; set; }
        public string ErpApiUrl { get; set; }
        public int EntityID { get; set; }
        public int FleetID { get; set; }
        public int DriverRecordID { get; set; }
        public string DriverCode { get; set; }
        public string DriverName { get; set; }
        public int MobilityDeviceId { get; set; }
        public string FleetCodeDriverName { get; set; }
        public string FleetCode { get; set; }
        public string FleetRego { get; set; }
        public int AccountID { get; set; }
        public string Token { get; set; }
        public int BuildNo { get; set; }
        /// <summary>
        /// ApiVersion has no setter and only returns APIVersion, so set APIVersion to change both.
        /// </summary>
        public string ApiVersion
        {
            get
            {
                return APIVersion;
            }
        }
        public bool UpdateAvailable { get; set; }
        public bool ForceUpdate { get; set; }
        public string DeviceCode { get; set; }
        public string BranchName { get; set; }
        public bool ShowDeliveryCompletionOptions { get; set; }
        public bool ShowRubbishRemovedOption { get; set; }
        public int GpsUpdateFrequency { get; set; }
        /// <summary>
        /// Each [Obsolete] member here carries no error flag, so using it compiles with a warning;
        /// the messages point to HereMapsApiKey, HereMaps and ShowBreak.
        /// </summary>
        [Obsolete("Use HereMaps instead")]
        public bool GoogleMapsLicensed { get; set; }
        [Obsolete("Use HereMaps instead")]
        public string GoogleMapsAPIKey { get; set; }

        [Obsolete("Use HereMapsApiKey instead")]
        public string HereMapAppID { get; set; }
        [Obsolete("Use HereMapsApiKey instead")]
        public string HereMapAppCode { get; set; }
        public string HereMapsApiKey { get; set; }

        /// <summary>
        /// Defaults to Local_Only, so a response that never sets this property reports local-only
        /// allocation.
        /// </summary>
        public JobAllocationType DriverJobAllocationType { get; set; } = JobAllocationType.Local_Only;
        public bool ShowBreak { get; set; }
        public bool FreightScanEnabled { get; set; }
        public bool LoadRunsheets { get; set; }
        public bool PUDScanningEnabled { get; set; }
        public bool SmartSCANEnabled { get; set; }
        public List<string> FreightLPNPrefixList { get; set; }
        public bool IsWorkshopLicensed { get; set; }
        public bool CaptureFridgeTemps { get; set; }
        public bool LocalArrivedAtDepotButton { get; set; }
        public bool JobsRemainUntilCompleteEnabled { get; set; }
        public bool LinkLPNsToDetailLines { get; set; }
        /// <summary>
        /// These long stamps have the same type as the LastUpdated fields on the list DTOs, such as
        /// CannedTextMessages, FreightProducts, FSBarcodeFormats and FleetGroupChecklistItems.
        /// </summary>
        public long NotifyReasonsLastUpdated { get; set; }
        public long CannedMessagesLastUpdated { get; set; }
        public long FreightProductLastUpdated { get; set; }
        public long FutileReasonsLastUpdated { get; set; }
        public long DockLocationsLastUpdated { get; set; }
        public long GeofencesLastUpdatedUTC { get; set; }
        public int VehicleBranchId { get; set; }
        public bool WeightAsKg { get; set; }
        public long FScanBarcodesLastUpdated { get; set; }
        public ParseBarcodeFailBehaviour ParseBarcodeFailBehaviour { get; set; }

        /// <summary>
        /// Passing false keeps uses of AllowStandby to a compile warning rather than an error.
        /// </summary>
        [Obsolete("Use ShowBreak instead", false)]
        public bool AllowStandby { get; set; }
        public bool IsOnStandby { get; set; }
        public bool PromptForPODImage { get; set; }
        public bool PromptForJDBarcodeScanning { get; set; }
        public bool PromptForMeterReading { get; set; }
        public bool AllowMultiConplete { get; set; }
        public bool ProductReadingsEnabled { get; set; }
        public long DeliveryCodesLastUpdate { get; set; }
        public bool AlwaysCapturePupSignatures { get; set; }
        public bool IsRunVehicle { get; set; }
        /// <summary>
        /// Nullable, so null leaves the "after" time unset, unlike a DateTime defaulting to its
        /// minimum value.
        /// </summary>
        public DateTime? ShowTomorrowsJobsAfter { get; set; }
        public int FleetGroupId { get; set; }
        public bool FleetGroupIsLocal { get; set; }
        public bool FleetGroupIsLH { get; set; }
        public long CLILastUpdated { get; set; }
        public long DASLastUpdated { get; set; }
        public string DepotName { get; set; }
        public string DepotSuburb { get; set; }
        public bool DisallowFutile { get; set; }
        public bool AllowDriverEdit { get; set; }
        public bool IsLicensePlateManagementOn { get; set; }
        public bool CaptureMeterReadings { get; set; }
        public bool ShowDriverRequirements { get; set; }
        /// <summary>
        /// SubcontractorID and LinehaulFleetId are nullable ints, so null stays distinct from a
        /// real id 0.
        /// </summary>
        public int? SubcontractorID { get; set; }
        public bool OnlyDisplayOldestActiveRunsheet { get; set; }
        public bool EnableSmartSCANFreightForDriver { get; set; }
        public bool ExcludeFleetFromWorkshop { get; set; }
        public bool DisplayChepLoscamBalance { get; set; }
        public bool EditChepLoscamBalance { get; set; }
        public int LoginRunsheetId { get; set; }
        public int? LinehaulFleetId { get; set; }
        public bool PromptForOdometerLocalFleet { get; set; }
        public bool PromptForOdometerLinehaulFleet { get; set; }
    }
}
