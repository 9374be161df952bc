/*
 * Process-wide session store for the scanner app, reached through the single Instance. Settings
 * such as the client secret, endpoint URLs, API version and quiet mode are kept in a private
 * Android shared-preferences file. LoadSharedPreferences restores those settings at startup, and
 * the Store methods write them back. Setting LoginResponse builds the user auth token and the API
 * version. Many read-only properties are derived from the login response and return fallbacks
 * while nobody is logged in. The rest is mutable screen and job state (picks, stock takes, freight
 * loads, license plates) shared between screens, plus temperature readings buffered until
 * FlushStoredTemperatures sends them.
 */
using Android.App;
using Android.Content;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN.WMS;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock;
using Obdero.ErpShared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Java.Net;
using System.Text;
using Java.Util;
using static SmartSCAN.UIClasses.UIPickJob;
using static VELVATRO.DTO.SmartSCAN.SSMessageInfo;

namespace SmartSCAN
{
    public sealed class Database
    {
        /// <summary>
        /// Readings collect here until FlushStoredTemperatures sends and removes those for one
        /// barcoded package.
        /// </summary>
        public List<DTOProductReading> StoredTemperatures { get; set; } = new List<DTOProductReading>();

        private static Database _instance = new Database();
        static public Database Instance { get { return _instance; } }

        private string _clientSecretAuth;
        private String _userAuthToken;
        private DTOEmployeeLogin _loginResponse;

        private Database()
        {
        }

        /// <summary>
        /// Static, but set only through the instance methods StoreBaseUrl and
        /// LoadSharedPreferences, so it is shared by all code whichever reference is used.
        /// </summary>
        public static string BaseUrl { get; private set; }
        public void StoreApiVersion(string value)
        {
            Version apiVersToWrite;
            // A value that does not parse is ignored entirely: neither the in-memory ApiVersion
            // nor the stored preference changes.
            if (Version.TryParse(value, out apiVersToWrite))
            {
                using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
                using (ISharedPreferencesEditor editor = prefs.Edit())
                {
                    ApiVersion = apiVersToWrite;
                    editor.PutString("ApiVersion", value);
                    // Commit writes synchronously, so the value is on disk before the method
                    // returns.
                    editor.Commit();
                }
            }
        }
        public void StoreBaseUrl(string value)
        {
            using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
            using (ISharedPreferencesEditor editor = prefs.Edit())
            {
                BaseUrl = value;
                editor.PutString("EndPoint", value);
                editor.Commit();
            }
        }

        public static string ErpUrl { get; private set; }
        public void StoreErpUrl(string value)
        {
            using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
            using (ISharedPreferencesEditor editor = prefs.Edit())
            {
                ErpUrl = value;
                editor.PutString("ErpEndPoint", value);
                editor.Commit();
            }
        }

        public static String DisplayDestination
        {
            get
            {
                // Returns placeholder text instead of an empty string so the screen always shows
                // something.
                if (string.IsNullOrWhiteSpace(Database.BaseUrl))
                    return "Client URL Not Setup";
                return Database.BaseUrl;
            }
        }
        public static string AppVersionSummary
        {
            get { return string.Format("{0} - {1}", SmartSCANApp.PInfo.VersionName, SmartSCANApp.PInfo.VersionCode); }
        }

        /// <summary>
        /// The setter changes only memory; StoreClientSecretAuth is the member that also writes the
        /// preference.
        /// </summary>
        public string ClientSecretAuth { get { return _clientSecretAuth; } set { _clientSecretAuth = value; } }
        public void StoreClientSecretAuth(string value)
        {
            _clientSecretAuth = value;
            using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
            using (ISharedPreferencesEditor editor = prefs.Edit())
            {
                editor.PutString("ClientSecret", value);
                editor.Commit();
            }
        }

        public string UserAuthToken { get { return _userAuthToken; } }

        /// <summary>
        /// Setting a non-null response also updates the API version, which the version-gate methods
        /// below read.
        /// </summary>
        public DTOEmployeeLogin LoginResponse
        {
            get
            {
                return _loginResponse;
            }
            set
            {
                _loginResponse = value;
                if (_loginResponse != null)
                {
                    // The token is only rebuilt here; a null response, or one with no positive id
                    // or no token, leaves any earlier token in place. For example, id 42 and token
                    // "abc" give "42:abc".
                    if (_loginResponse.accessAccId > 0 && !string.IsNullOrEmpty(_loginResponse.token))
                    {
                        _userAuthToken = string.Format("{0}:{1}", _loginResponse.accessAccId, _loginResponse.token);
                    }
                    StoreApiVersion(_loginResponse.APIVersion);
                }
            }
        }

        public static System.Version ApiVersion { get; private set; } = new System.Version();

        /// <summary>
        /// These ids return -1 while no login response is set, so callers can tell "not logged in"
        /// apart from a real id.
        /// </summary>
        public int WarehouseId { get { if (LoginResponse == null) return -1; return LoginResponse.warehouseId; } }
        public int EntityId { get { if (LoginResponse == null) return -1; return LoginResponse.entityId; } }
        public int BranchId { get { if (LoginResponse == null) return -1; return LoginResponse.branchId; } }
        public int DepotId { get { if (LoginResponse == null) return -1; return LoginResponse.depotId; } }
        public int EmployeeId { get { if (LoginResponse == null) return -1; return LoginResponse.empId; } }
        public int MobilityDeviceId { get { if (LoginResponse == null) return -1; return LoginResponse.deviceId; } }
        public bool ValidateOnlyMode { get { if (LoginResponse == null) return false; return LoginResponse.ValidateOnlyMode; } }
        public bool LocalValidateOnlyMode { get { return LoginResponse?.LocalValidateOnlyMode == true; } }

        /// <summary>
        /// Each stored value overwrites the current one only if it is non-blank (and, for the API
        /// version, only if it parses), so an empty preference never clears a value already set.
        /// </summary>
        public void LoadSharedPreferences()
        {
            string wkClientSecret = "";
            string wkBaseUri = "";
            string wkErpBaseUri = "";
            string wkApiVer = "";
            using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
            {
                wkClientSecret = prefs.GetString("ClientSecret", "");
                wkBaseUri = prefs.GetString("EndPoint", "");
                wkErpBaseUri = prefs.GetString("ErpEndPoint", "");
                wkApiVer = prefs.GetString("ApiVersion", "");
            }
            if (!string.IsNullOrWhiteSpace(wkClientSecret))
                ClientSecretAuth = wkClientSecret;
            if (!string.IsNullOrWhiteSpace(wkBaseUri))
                BaseUrl = wkBaseUri;
            if (!string.IsNullOrWhiteSpace(wkErpBaseUri))
                ErpUrl = wkErpBaseUri;
            Version apiVersion;
            if (!string.IsNullOrWhiteSpace(wkApiVer) && Version.TryParse(wkApiVer, out apiVersion))
                ApiVersion = apiVersion;
        }

        private static string _deviceUniqueID = "";
        /// <summary>
        /// Sets the id and its type together so that DeviceIDAndTypeString never pairs an id with a
        /// stale type.
        /// </summary>
        public static void SetDeviceId(string unqiueId, UniqueIdType idType)
        {
            _deviceUniqueID = unqiueId;
            _idType = idType;
        }

        public static string DeviceUniqueID
        {
            get { return _deviceUniqueID; }
        }
        public string DeviceVersion
        {
            get { return Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName; }
        }
        /// <summary>
        /// ApiVersion starts as 0.0, so before any version is loaded it is less than every target
        /// below. A version with fewer parts counts as lower: 23.22 is less than 23.22.3.
        /// </summary>
        public bool CurrentAPIVersionIsLessThan(Version targetAPIVersion)
        {
            return ApiVersion.CompareTo(targetAPIVersion) < 0;
        }
        public bool CurrentAPIVersionIsAtLeast(Version targetAPIVersion)
        {
            return ApiVersion.CompareTo(targetAPIVersion) >= 0;
        }
        private static UniqueIdType _idType;
        public static UniqueIdType UniqueIdType { get { return _idType; } }

        public static string DeviceIDAndTypeString
        {
            get { return string.Format("{0} [{1}]", _deviceUniqueID, _idType.ToString()); }
        }
        public static string DeviceMACAddress
        {
            get
            {
                // Collections.List turns the Java enumeration of interfaces into an IList that the
                // foreach below can walk.
                System.Collections.IList ifaceList = Collections.List(Java.Net.NetworkInterface.NetworkInterfaces);
                if (ifaceList == null)
                {
                    DebugLogWriter.Instance.WriteLog("QueryMACAddress: No Network Interfaces Found");
                    return "No network interfaces found";
                }
                else
                {
                    DebugLogWriter.Instance.WriteLog("QueryMACAddress: " + ifaceList.Count + " Network Interfaces Found");
                    foreach (Java.Net.NetworkInterface iface in ifaceList)
                    {
                        // The first interface that is up, not virtual, not loopback and reports a
                        // hardware address wins; the remaining interfaces are not checked.
                        if (iface.IsUp && !iface.IsVirtual && !iface.IsLoopback)
                        {
                            byte[] macBytes = iface.GetHardwareAddress();
                            if (macBytes != null)
                            {
                                var sb = new StringBuilder();
                                foreach (byte b in macBytes)
                                {
                                    // Each byte becomes two uppercase hex digits followed by a
                                    // colon, so bytes 0x0A, 0x1B give "0A:1B:", and the Remove on
                                    // the return strips the last colon to leave "0A:1B".
                                    sb.Append((b & 0xFF).ToString("X2") + ":");
                                }
                                DebugLogWriter.Instance.WriteLog("QueryMACAddress: " + iface.DisplayName + " Found");
                                return sb.ToString().Remove(sb.Length - 1);
                            }
                        }
                    }
                    DebugLogWriter.Instance.WriteLog("QueryMACAddress: No");
                    return "No valid WiFi interface found";
                }

            }
        }
        /// <summary>
        /// Each call creates a new Version from a constant string; these are the targets passed to
        /// CurrentAPIVersionIsLessThan and CurrentAPIVersionIsAtLeast.
        /// </summary>
        public static System.Version APIVersion20_16
        {
            get { return new System.Version("20.16"); }
        }
        public static System.Version APIVersion21_17
        {
            get { return new System.Version("21.17"); }
        }
        public static System.Version APIVersion21_20
        {
            get { return new System.Version("21.20"); }
        }
        public static System.Version APIVersion21_20_3
        {
            get { return new System.Version("21.20.3"); }
        }
        public static System.Version APIVersion23_22_3
        {
            get { return new System.Version("23.22.3"); }
        }
        public static System.Version APIVersion23_22_4
        {
            get { return new System.Version("23.22.4"); }
        }
        public static System.Version APIVersion23_23_0
        {
            get { return new System.Version("23.23.0"); }
        }
        public static System.Version APIVersion23_23_1
        {
            get { return new System.Version("23.23.1"); }
        }

        double _totalDBPickQueryTime = 0;
        double _totalRTTPickQueryTime = 0;
        int _totalNumberOfPicks = 0;

        double _totalDBRelocateQueryTime = 0;
        double _totalRTTRelocateQueryTime = 0;
        int _totalNumberOfRelocates = 0;

        /// <summary>
        /// Nothing is averaged or accumulated here: one line is logged per call, with over-the-air
        /// time as rtt minus server time and controller time as server time minus query time.
        /// </summary>
        public void UpdateAveragePickTime(double rtt, double queryTime, double serverTime)
        {
            // The "0,0" format adds a thousands separator and pads to at least two digits, so 5
            // prints as "05" and 1234 as "1,234". With rtt 500, server 320 and query 200, OTA is
            // 180 and Controller is 120.
            string cmdValues = string.Format("RTT:{0:0,0}ms / SERVER:{1:0,0}ms / Query:{2:0,0}ms / OTA:{3:0,0}ms / Controller:{4:0,0}ms",
                rtt, serverTime, queryTime, rtt - serverTime, serverTime - queryTime);

            new RestServiceFunctions().LogInformation("Pick Job Average - " + cmdValues, true);
        }

        /// <summary>
        /// A PingException is swallowed, so an unreachable host produces no error for the caller.
        /// </summary>
        public void PingHost(string nameOrAddress)
        {
            bool pingable = false;
            Ping pinger = null;
            try
            {
                using (pinger = new Ping())
                {
                    PingReply reply = pinger.Send(nameOrAddress);
                    pingable = reply.Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
            }
        }

        public void UpdateAverageRelocateTime(TimeSpan? rtt, double? queryTime, double serverTime)
        {
            // Nothing is logged unless both the round-trip time and the query time have values.
            if (rtt != null && queryTime != null)
            {
                string cmdValues = string.Format("RTT:{0:0,0}ms / SERVER:{1:0,0}ms / Query:{2:0,0}ms / OTA:{3:0,0}ms / Controller:{4:0,0}ms",
                    rtt.Value.TotalMilliseconds, serverTime, queryTime, rtt.Value.TotalMilliseconds - serverTime, serverTime - queryTime);

                new RestServiceFunctions().LogInformation("Relocate Job Average - " + cmdValues, true);
            }
        }

        public bool WmsLicensed { get { return _loginResponse == null ? false : _loginResponse.wmsLicensed; } }
        public bool FreightLicensed { get { return _loginResponse == null ? false : _loginResponse.freightLicensed; } }
        public bool LinkBarcodedPackagesToDetailLines { get { return _loginResponse?.LinkBarcodedPackagesToDetailLines == true; } }
        public bool WeightAsKg { get { return _loginResponse?.WeightAsKg == true; }}

        public JobCompletedLocations StockTakeJobCompletedLocations(int jobId)
        {
            // Returns null both when no store is loaded and when the job has no entry.
            var completedLocs = CompletedStockTakeLocations;
            if (completedLocs == null)
                return null;
            return completedLocs.completedLocations.Where(f => f.jobId == jobId).FirstOrDefault();
        }

        public List<string> FreightLPNPrefixList
        {
            get
            {
                // Returns a new empty list without a login, so callers can iterate it without a
                // null check in that case.
                if (_loginResponse == null)
                    return new List<string>();
                else
                    return _loginResponse.LPNPrefixList;
            }
        }
        public bool IsLicensePlateManagementOn { get => _loginResponse?.IsLicensePlateManagementOn == true; }
        public int SmartSCANIdleTimeout
        {
            get
            {
                // A fallback of 1 is used when no login response exists.
                if (_loginResponse == null)
                {
                    return 1;
                }
                else
                {
                    return _loginResponse.idleTimeout;
                }
            }
        }

        private bool _quietMode = false;
        private bool _quietModeGot = false;
        public bool QuietMode
        {
            get
            {
                // The preference is read once, on the first get; later gets return the cached
                // field.
                if (!_quietModeGot)
                {
                    using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
                    {
                        _quietMode = prefs.GetBoolean("QuietMode", false);
                    }
                    _quietModeGot = true;
                }
                return _quietMode;
            }
            // The setter updates the cached field and commits the preference together, so the two
            // stay the same.
            set
            {
                _quietMode = value;
                using (ISharedPreferences prefs = Application.Context.GetSharedPreferences("SmartSCAN", FileCreationMode.Private))
                using (ISharedPreferencesEditor editor = prefs.Edit())
                {
                    editor.PutBoolean("QuietMode", _quietMode);
                    editor.Commit();
                }
            }
        }

        public Obdero.Contracts.Frontend.Entities.GetWarehouseSettings.IWarehouseSettings EntityLevelWmsSettings { get; set; }

        public UIClasses.UIScannedStorageBin LastScannedBin { get; set; }
        public List<DTDetailedStockOnHand> StockList { get; set; }
        public List<DTOJobDetail> SubstituteJobDetails { get; set; }
        public UIClasses.UIPickJob SelectedPickJob { get; set; }
        public DTOJobDetail SelectedJobDetail { get; set; }
        public DTDetailedStockOnHand SelectedStock { get; set; }
        public List<AIValueRow> AiValues { get; set; }
        public List<UIClasses.UIPickJob> PossiblePickJobs { get; set; }
        public DTOStockTakeJob CurrentStockTakeJob { get; set; }
        public DTObservableStock ObservableStock { get; set; }
        public List<UIClasses.UIProductUom> PossibleProductUoms { get; set; }
        /// <summary>
        /// Loaded by DataListFileStore.Initialise and purged by the nightly receiver;
        /// StockTakeJobCompletedLocations reads from it.
        /// </summary>
        public StoredCompletedStockTakeLocations CompletedStockTakeLocations { get; set; }

        // Freight Variables
        public DTOManifest CurrentLoad { get; set; }
        public List<DTOManifest> ManifestSearchList { get; set; }
        public DTOTrailerLoad CurrentTrailerLoad { get; set; }
        public List<DTOTrailerLoad> TrailerLoadSearchList { get; set; }

        public DTOFreightLP LicensePlateResult { get; set; }
        public DTOQueryConnoteResponse ConnoteQueryResponse { get; set; }

        public JobDetailLine CurrentlySelectedDetailLine { get; set; }
        public JobDetailLine.LicensePlate CurrentlySelectedLicensePlate { get; set; }

        public void FlushStoredTemperatures(int ConsignmentID, int? barcodedPackageID, int TakenAt = -1)
        {
            // The flush runs only when both ids are positive; otherwise buffered readings stay
            // untouched.
            if (ConsignmentID > 0 && barcodedPackageID != null && barcodedPackageID > 0)
            {
                var ProductReadings = StoredTemperatures.Where(i => i.BarcodedPackageID == barcodedPackageID).ToList();
                if (ProductReadings.Count() > 0)
                {
                    // Readings are sent only if at least one matches the package, and TakenAt is
                    // passed through unchanged, with -1 when the caller omits it.
                    RestServiceFunctions.SaveProductReadings(ProductReadings, barcodedPackageID.Value, TakenAt);
                }
                // The matching readings are removed after the send call, whether or not any were
                // found.
                StoredTemperatures.RemoveAll(i => i.BarcodedPackageID == barcodedPackageID);
            }
        }
    }
}
