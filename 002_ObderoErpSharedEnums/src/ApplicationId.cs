using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums;

/// <summary>
/// Specifies an application ERP supports.
/// <para>ApplicationIds are not used in every situation.</para>
/// </summary>
public enum ApplicationId
{
    /// <summary>
    /// If this value is used, it is to represent the multi application
    /// functionality aka the Enterprise menu inside ERP's UI.
    /// </summary>
    __ENTERPRISE = -99,

    /// <summary>
    /// Members without a Display attribute show their member name as their label.
    /// </summary>
    [Display(Name = "Obdero Admin")]
    ObderoAdmin = 1,

    [Display(Name = "Obdero Accounts")]
    ObderoAccounts,

    [Display(Name = "Obdero Freight")]
    ObderoFreight,

    [Display(Name = "Obdero Logistics")]
    ObderoLogistics,

    ObderoScan = 5,
    PayLink = 6,

    [Display(Name = "Obdero Mapview")]
    ObderoMapView = 7,

    /// <summary>
    /// Shares its display name with ObderoMapView, so parsing "Obdero Mapview" throws instead of
    /// returning either value.
    /// </summary>
    [Display(Name = "Obdero Mapview")]
    ObderoMapView_GoogleMap = 25,

    ObderoGps = 8,
    ObderoScheduler = 9,
    ObderoFreightDeviceServer = 10,
    ObderoPortal = 11,
    ObderoComInterface = 12,
    ObderoWebApi = 13,

    [Display(Name = "Obdero Wineloader")]
    ObderoWineloader = 14,

    [Display(Name = "Obdero WMS")]
    ObderoWMS = 20,

    /// <summary>
    /// Explicit numbers keep each application's ID fixed; new members need a number not already in
    /// use.
    /// </summary>
    ObderoPdaFleet = 100,

    /// <remarks>'ObderoScan' functionality rebadged under the Freight namespace.</remarks>
    ObderoFreightSCAN = 101,
    ObderoWMSDevice = 102,

    [Display(Name = "Obdero SartSCAN (WMS) Device")]
    ObderoSmartSCANWmsDevice = 103,

    /// <summary>
    /// Subbie device/android API interface
    /// </summary>
    ObderoSubbieApiInterface = 104,

    [Display(Name = "Obdero Business Intelligence")]
    ObderoBI = 105,

    [Display(Name = "Obdero SmartSCAN (FREIGHT) Device")]
    ObderoSmartSCANFreightDevice = 106,

    [Display(Name = "Obdero Workshop")]
    ObderoWorkshop = 260,

    /// <summary>
    /// Recently added ApplicationId, always provides EFFECTIVE_LISTENING_ENDPOINT and WEB_API endpoint.
    /// </summary>
    ObderoDoxScanServer = 300,
    /// <summary>
    /// Central Enterprise Service
    /// </summary>
    /// <remarks>Does the same as OBDERO_DOX_SCAN_SERVER but withOUT the doc-bot.</remarks>
    ObderoCentralService = 350
}
