/*
 * Acts as the Android application object and brings the app up in two stages. The constructor
 * publishes the single instance, hooks unhandled-exception logging, starts crash and analytics
 * reporting, reads package info and builds the service host. A later call to InitialiseApplication
 * then runs a fixed sequence: storage directory and one-time legacy file move, log writer, data
 * list store, culture, stored preferences, device unique ID, battery, scanner, idle and network
 * monitors, and finally the ApplicationInitialised event. The three storage steps catch their own
 * failures and set an error flag instead of stopping, so callers check CheckErrorInitialising
 * afterwards. ShutdownApp marks shutdown and releases the monitors.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using VELVATRO.DTO.SmartSCAN;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Symbol.XamarinEMDK;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace SmartSCAN
{
    /// <summary>
    /// Registered as the process's Application class, so Android creates it through the handle
    /// constructor before any activity runs.
    /// </summary>
    [Application(Debuggable = false)]
    public class SmartSCANApp : Android.App.Application
    {
        // Static instance of the current application
        private static SmartSCANApp _singleton = null;

        // AppCenter
        private const String _SMART_SCAN_APP_CENTER_KEY = "<APP_CENTER_APP_SECRET>";

        // SharedPreferences
        public const string SHARED_PREFERENCES_NAME = "SmartSCAN";

        // SharedPreferences names
        private const string _LEGACY_FILES_MOVED = "LegacyFilesMoved";

        // Default Path
        private string _defaultPath;

        // Shutting down
        private bool _isShuttingDown;

        // Error Initialising
        private bool _errorInitialising;

        // Device Unique ID key
        private const string _DEVICE_UNIQUE_ID_KEY = "DeviceUniqueIdKey";
        /// <summary>
        /// Holds the integer value of SSMessageInfo.UniqueIdType beside the ID string. The stored
        /// ID is reused only when both values are present.
        /// </summary>
        private const string _UNIQUE_ID_TYPE_KEY = "UniqueIdTypeKey";

        // Logging
        private const string _DEVICE_UNIQUE_ID_LOG_PREFIX = "Device Unique ID -";


        public static SmartSCANApp Instance => _singleton;
        public delegate void ApplicationInitialisedDelegate();
        public event ApplicationInitialisedDelegate ApplicationInitialised;
        /// <summary>
        /// Lets callers see whether any handler will be told when InitialiseApplication finishes.
        /// </summary>
        public bool IsApplicationInitialisedRegistered => ApplicationInitialised != null;
        /// <summary>
        /// Filled in the constructor with flags 0, so only the basic package fields are requested.
        /// </summary>
        public static Android.Content.PM.PackageInfo PInfo { get; private set; }

        /// <summary>
        /// Null until InitialiseApplication creates it and null again after ShutdownApp.
        /// </summary>
        public BatteryMonitor Battery { get; private set; }

        /// <summary>
        /// Reads the flag and then clears it. After one failed step, the first call returns true
        /// and a second call returns false unless another step fails in between.
        /// </summary>
        public bool CheckErrorInitialising()
        {
            bool return_val = _errorInitialising;
            _errorInitialising = false;
            return return_val;
        }

        /// <summary>
        /// The instance is published first, so Instance is usable by anything the later steps call.
        /// The host is built last, after crash reporting is running.
        /// </summary>
        public SmartSCANApp(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            // Set the singleton instance...
            _singleton = this;

            // Initialise member variables
            _isShuttingDown = false;

            // Hook into AppDomain unhandled exception...
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

            // Start Microsoft.AppCenter
            AppCenter.Start(_SMART_SCAN_APP_CENTER_KEY, typeof(Analytics), typeof(Crashes));
            
            // Get the package information
            PInfo = PackageManager.GetPackageInfo(PackageName, 0);

            // Start Microsoft.Extensions.Hosting
            Startup.Init();
        }

        /// <summary>
        /// Exceptions raised after ShutdownApp has started are not written to the debug log.
        /// </summary>
        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (!_isShuttingDown)
                // Write a debug log entry
                DebugLogWriter.Instance.WriteExceptionLog("Unhandled Exception", (Exception)args.ExceptionObject);
        }

        /// <summary>
        /// The flag is set before anything is disposed, so exceptions thrown during teardown are
        /// not logged.
        /// </summary>
        public void ShutdownApp()
        {
            DebugLogWriter.Instance.WriteLog("ShutdownApp - Started");

            _isShuttingDown = true;

            // Dispose the IdleLogoutMonitor
            IdleLogoutMonitor.Instance.Dispose();

            // Dispose the NetworkStateReceiver
            NetworkStateReceiver.Instance.Dispose(this);

            // If not null, Unregister and Dispose the BatteryMonitor
            if (Battery != null)
            {
                // The monitor is unregistered before it is disposed. The property is then nulled
                // so a repeated call skips this block.
                Battery.Unregister();
                Battery.Dispose(this);
                Battery = null;
            }

            DebugLogWriter.Instance.WriteLog("ShutdownApp - Finished");
        }

        /// <summary>
        /// The steps run in order and none of them returns early. ApplicationInitialised is
        /// therefore raised even when the error flag has been set, and callers decide what to do by
        /// reading CheckErrorInitialising.
        /// </summary>
        public void InitialiseApplication(Android.Content.Context context)
        {
            // Get the data directory
            try
            {
                // Retrieve the external path of the app
                _defaultPath = context.GetExternalFilesDir(null).AbsolutePath;
                // CreateDirectory also creates any missing parent directories. Any failure here or
                // in the move below is caught as one CreateDirectory error.
                if (!Directory.Exists(_defaultPath))
                    Directory.CreateDirectory(_defaultPath);

                // If there are any files in the legacy direcotry move them into the new default directory and set a shared setting flag to only do this once...
                MoveLegacyFilesToDefaultPath(context);
            }
            catch (Exception ex)
            {
                _errorInitialising = true;
                var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName()}.CreateDirectory");
                Crashes.TrackError(ex, properties);
            }

            // Initialise the debug log writer
            try
            {
                // A false return and a thrown exception both set the error flag; only the
                // exception is reported to crash tracking.
                if (!DebugLogWriter.Instance.Initialise(_defaultPath))
                {
                    _errorInitialising = true;
                }
            }
            catch (Exception ex)
            {
                _errorInitialising = true;
                var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName()}.DebugLogWriterInit");
                Crashes.TrackError(ex, properties);
            }


            // Initialise the datalist file store
            try
            {
                DataListFileStore.Instance.Initialise(_defaultPath);
            }
            catch (Exception ex)
            {
                _errorInitialising = true;
                var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName()}.DataListFileStoreInit");
                Crashes.TrackError(ex, properties);
            }

            // Set the current culture, since this affects DateTimeOffset formatting and parsing
            var culture = new CultureInfo("en-AU");
            // This becomes the default culture for threads that have not set their own.
            CultureInfo.DefaultThreadCurrentCulture = culture;

            // Now load and save the static shared preferences
            Database.Instance.LoadSharedPreferences();
            // Must run before the log entry below, which reads Database.DeviceUniqueID.
            LoadStoredDeviceID();


            // Initialise the battery monitor
            Battery = new BatteryMonitor(this as Android.Content.Context);


            // Initialse the Honeywell barcode scanner
            HelperFunctions.CheckBarcodeScanner();


            // Disable inactivity timer, it should now be manually configured in .Initialise()
            // Initialise the idle logout monitor
            IdleLogoutMonitor idleMonitor = IdleLogoutMonitor.Instance;

            // Initialise our network monitor...
            InitialseNetworkMonitor();

            // The verbatim string keeps its line breaks and leading spaces, so the entry spans
            // several lines in the log.
            DebugLogWriter.Instance.WriteLog($@"Manufacturer:[{Build.Manufacturer}]
                Model:[{Build.Model}] Serial:[{Build.Serial}]
                Display:[{Build.Display}]
                AndroidID:[{Android.Provider.Settings.Secure.GetString(ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId)}]
                DeviceUniqueID:[{Database.DeviceUniqueID}]
                VersionName:[{PInfo.VersionName}]
                OS:[{Build.VERSION.Release}][{Build.VERSION.SdkInt}]
                Culture DisplayName:[{culture.DisplayName}] DateTimeFormat:[{culture.DateTimeFormat.FullDateTimePattern}] Name:[{culture.Name}]");

            // Finally...
            ApplicationInitialised?.Invoke();
        }

        /// <summary>
        /// Runs at most once per install, guarded by the preference flag. It copies the legacy
        /// folder's tree under _defaultPath, then deletes the legacy folder only when no file is
        /// left in it.
        /// </summary>
        private void MoveLegacyFilesToDefaultPath(Android.Content.Context context)
        {
            // The preferences object is disposed when the method ends, after the finally block has
            // committed the flag.
            using (var preference = context.GetSharedPreferences(SHARED_PREFERENCES_NAME, Android.Content.FileCreationMode.Private))
            {
                try
                {
                    // Get the shared preference that tracks whether or not we've processed the moving files...
                    var legacyFilesMoved = preference.GetBoolean(_LEGACY_FILES_MOVED, false);

                    // If we have NOT moved any files
                    if (!legacyFilesMoved)
                    {
                        // Get the external path
                        string legacyPath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, context.PackageName);


                        // Check our legacy path isn't empty or null and it exists...
                        // a) is the legacy path empty
                        // b) is the new path same as the legacy path
                        // c) does the legacy path directory exist
                        if (!string.IsNullOrWhiteSpace(legacyPath) && !_defaultPath.Equals(legacyPath) && Directory.Exists(legacyPath))
                        {
                            // Retrieve all files relative to legacy path, there should be no subdirectories...
                            string[] legacyFiles = Directory.GetFiles(legacyPath, "*", SearchOption.AllDirectories);
                            // Each file is moved in its own try, so one failed file does not stop
                            // the rest. A failed file stays in the legacy folder and blocks the
                            // deletion below.
                            foreach (string legacyFile in legacyFiles)
                            {
                                // Move all files to the new default directory...
                                // - Get the new path
                                // - Get the new directory
                                // - Ensure the destination path always exists
                                // - Move the legacy file to the new file position
                                string newFile = legacyFile.Replace(legacyPath, _defaultPath);
                                // The new path is made by text replacement of the folder prefix.
                                // For example, legacyPath "L" and _defaultPath "D" turn
                                // "L/sub/a.txt" into "D/sub/a.txt", with "D/sub" as the directory
                                // to create.
                                string newFileDirectoryName = Path.GetDirectoryName(newFile);

                                try
                                {
                                    // Create the directory if it doesn't exist
                                    if (!Directory.Exists(newFileDirectoryName))
                                        Directory.CreateDirectory(newFileDirectoryName);

                                    // If the file exists, append .old extention
                                    if (File.Exists(newFile))
                                    {
                                        // A name clash is resolved by inserting ".old" before the
                                        // extension, so an existing "D/a.txt" sends the legacy
                                        // file to "D/a.old.txt". If that name is also taken,
                                        // File.Move throws, the error is recorded and the file
                                        // stays behind.
                                        var oldFileName = Path.GetFileNameWithoutExtension(newFile);
                                        oldFileName += ".old";
                                        oldFileName += Path.GetExtension(newFile);

                                        // The combined path keeps the same directory and only
                                        // changes the file name.
                                        newFile = Path.Combine(newFileDirectoryName, oldFileName);
                                    }

                                    // File.Move()
                                    File.Move(legacyFile, newFile);
                                }
                                catch (Exception ex)
                                {
                                    _errorInitialising = true;
                                    var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName(nameof(MoveLegacyFilesToDefaultPath))}");
                                    properties.Add("file", legacyFile);
                                    properties.Add("newFile", newFile);
                                    Crashes.TrackError(ex, properties);
                                }
                            }

                            // Delete empty directories
                            if (Directory.GetFiles(legacyPath, "*", SearchOption.AllDirectories).Length == 0)
                                Directory.Delete(legacyPath, true);
                            else
                            {
                                // Some files could not be moved, so the legacy folder is kept and
                                // the leftover state is reported as an error.
                                _errorInitialising = true;
                                var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName(nameof(MoveLegacyFilesToDefaultPath))}");
                                properties.Add("legacyPath", legacyPath);
                                Crashes.TrackError(new Exception("Failed to delete legacy path - not all files were moved"), properties);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _errorInitialising = true;
                    var properties = HelperFunctions.AppCenterBasics($"{GetCallingMethodName(nameof(MoveLegacyFilesToDefaultPath))}");
                    Crashes.TrackError(ex, properties);
                }
                finally
                {
                    // Always save the fact that the files have been moved, independant of success
                    using (var editor = preference.Edit())
                    {
                        // Runs on success and on failure alike, so the move is never retried on
                        // later starts.
                        editor.PutBoolean(_LEGACY_FILES_MOVED, true);
                        editor.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Without an argument, the compiler supplies the caller's name. For example, a call from
        /// InitialiseApplication passes "InitialiseApplication", which the callers then suffix with
        /// ".CreateDirectory" and similar step names.
        /// </summary>
        private string GetCallingMethodName([CallerMemberName]string caller = "")
        {
            return HelperFunctions.GetCallingMethodName(nameof(SmartSCANApp), caller);
        }

        private void InitialseNetworkMonitor()
        {
            // Instantiate the network monitor. This may be more valid if we pass the IsNetworkConnectedDelegate hook
            NetworkStateReceiver netStateReceiver = NetworkStateReceiver.Instance;
            // The receiver is initialised with the application context before its state is read
            // for the log.
            netStateReceiver.Initialise(this);
            DebugLogWriter.Instance.WriteLog($"Initial Network State. Type:{netStateReceiver.CurrentNetworkType} - Connection:{netStateReceiver.CurrentConnectionState}");
        }

        /// <summary>
        /// A stored ID and type are reused without probing the hardware. Otherwise the sources are
        /// tried in order: IMEI, then MAC address, then the Android ID. The first one found is
        /// stored, so later starts skip the probing.
        /// </summary>
        private void LoadStoredDeviceID()
        {
            string deviceId = "";
            SSMessageInfo.UniqueIdType deviceIdType = SSMessageInfo.UniqueIdType.Unknown;

            // First, look in the shared preferences
            using (var preference = Android.App.Application.Context.GetSharedPreferences(SHARED_PREFERENCES_NAME, Android.Content.FileCreationMode.Private))
            {
                deviceId = preference.GetString(_DEVICE_UNIQUE_ID_KEY, string.Empty);
                deviceIdType = (SSMessageInfo.UniqueIdType)preference.GetInt(_UNIQUE_ID_TYPE_KEY, (int)SSMessageInfo.UniqueIdType.Unknown);
            }

            // If the deviceID and the deviceID type both have values, then save those directly
            if (!string.IsNullOrWhiteSpace(deviceId) && deviceIdType != SSMessageInfo.UniqueIdType.Unknown)
            {
                // The values already came from preferences, so save is false to avoid writing them
                // back.
                SetAndSaveDeviceUniqueId(deviceId, deviceIdType, false);
            }
            else // Otherwise query the android device
            {
                DebugLogWriter.Instance.WriteLog("Device Unique ID - no ID stored, check device hardware");

                // First, attempt the IMEI number
                (deviceId, deviceIdType) = QueryImeiNumber();

                // Second, attempt the MAC ID
                if (deviceIdType == SSMessageInfo.UniqueIdType.Unknown)
                {
                    (deviceId, deviceIdType) = QueryMacAddress();
                }

                // Lastly, attempt the Vendor Id
                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    (deviceId, deviceIdType) = QueryVendorId();
                }

                // After either failing or succeeding, save the device Id
                if (deviceIdType != SSMessageInfo.UniqueIdType.Unknown)
                {
                    // If all three sources fail, nothing is stored, and the next start probes the
                    // hardware again.
                    SetAndSaveDeviceUniqueId(deviceId, deviceIdType);
                }
                else
                {
                    DebugLogWriter.Instance.WriteLog("Device Unique ID - no unique ID found");
                }
            }
        }

        /// <summary>
        /// Returns a non-Unknown type only when the device reports at least one phone slot of GSM
        /// or CDMA type with a non-blank ID. Any exception, such as a permission refusal, is logged
        /// and leaves the result as empty and Unknown.
        /// </summary>
        private (string uniqueId, SSMessageInfo.UniqueIdType uniqueIdType) QueryImeiNumber()
        {
            DebugLogWriter.Instance.WriteLog(GetDeviceUniqueIdLogPrefix(nameof(QueryImeiNumber)));
            string deviceId = string.Empty;
            SSMessageInfo.UniqueIdType deviceIdType = SSMessageInfo.UniqueIdType.Unknown;

            try
            {
                Android.Telephony.TelephonyManager manager = (Android.Telephony.TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);
                // The service lookup can return null, for example on devices without telephony,
                // and is checked before use.
                if (manager != null && manager.PhoneCount > 0)
                {
                    if (manager.PhoneType == Android.Telephony.PhoneType.Gsm || manager.PhoneType == Android.Telephony.PhoneType.Cdma)
                    {
                        deviceId = manager.DeviceId;
                        if (!string.IsNullOrWhiteSpace(deviceId))
                        {
                            DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryImeiNumber))} found '{deviceId}'");
                            deviceIdType = SSMessageInfo.UniqueIdType.ImeiNumber;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryImeiNumber))} failed with exception: {e.Message}");
                DebugLogWriter.Instance.WriteExceptionLog(GetDeviceUniqueIdLogPrefix(nameof(QueryImeiNumber)), e);
            }

            return (deviceId, deviceIdType);
        }

        private (string uniqueId, SSMessageInfo.UniqueIdType uniqueIdType) QueryMacAddress()
        {
            DebugLogWriter.Instance.WriteLog(GetDeviceUniqueIdLogPrefix(nameof(QueryMacAddress)));
            string deviceId = string.Empty;
            SSMessageInfo.UniqueIdType deviceIdType = SSMessageInfo.UniqueIdType.Unknown;

            try
            {
                deviceId = Database.DeviceMACAddress;
                // Only a value containing six two-digit hex pairs separated by ':' or '-' is
                // accepted as a MAC address.
                if (!string.IsNullOrWhiteSpace(deviceId))
                {
                    // Before processing the candidate deviceId, check isValidMAC
                    if (Regex.Match(deviceId, @"([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})").Success)
                    {
                        DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryMacAddress))} found '{deviceId}'");

                        deviceIdType = SSMessageInfo.UniqueIdType.MacAddress;
                    }
                    else
                    {
                        DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryMacAddress))} failed to return a valid MAC address: '{deviceId}'");
                        // Nulling the rejected value makes the caller's blank check fall through
                        // to the Android ID.
                        deviceId = null;
                    }
                }
            }
            catch (Exception e)
            {
                DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryMacAddress))} failed with exception:{e.Message}");
                DebugLogWriter.Instance.WriteExceptionLog(GetDeviceUniqueIdLogPrefix(nameof(QueryMacAddress)), e);
            }

            return (deviceId, deviceIdType);
        }

        private (string uniqueId, SSMessageInfo.UniqueIdType uniqueIdType) QueryVendorId()
        {
            DebugLogWriter.Instance.WriteLog(GetDeviceUniqueIdLogPrefix(nameof(QueryVendorId)));
            string deviceId = string.Empty;
            SSMessageInfo.UniqueIdType deviceIdType = SSMessageInfo.UniqueIdType.Unknown;

            try
            {
                // Reads the Android ID from secure settings; a blank result leaves the type
                // Unknown.
                deviceId = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                if (!string.IsNullOrWhiteSpace(deviceId))
                {
                    DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryVendorId))} found '{deviceId}'");
                    deviceIdType = SSMessageInfo.UniqueIdType.VendorId;
                }
            }
            catch (Exception e)
            {
                DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(QueryVendorId))} failed with exception: {e.Message}");
                DebugLogWriter.Instance.WriteExceptionLog(GetDeviceUniqueIdLogPrefix(nameof(QueryVendorId)), e);
            }

            return (deviceId, deviceIdType);
        }

        /// <summary>
        /// For example, a call from QueryMacAddress gives "Device Unique ID - QueryMacAddress".
        /// </summary>
        private static string GetDeviceUniqueIdLogPrefix([CallerMemberName]string callingMethod = null)
        {
            return $"{_DEVICE_UNIQUE_ID_LOG_PREFIX} {callingMethod}";
        }

        /// <summary>
        /// Pushes the ID to Database, then, unless save is false, writes both keys to preferences.
        /// Failures are logged, not rethrown, so initialisation continues without a stored ID.
        /// </summary>
        private void SetAndSaveDeviceUniqueId(string deviceUniqueId, SSMessageInfo.UniqueIdType uniqueIdType, bool save = true)
        {
            try
            {
                // Update the database and messaging APIs
                Database.SetDeviceId(deviceUniqueId, uniqueIdType);

                // Save the result
                if (save)
                {
                    using (var preference = Android.App.Application.Context.GetSharedPreferences(SHARED_PREFERENCES_NAME, Android.Content.FileCreationMode.Private))
                    {
                        using (var editor = preference.Edit())
                        {
                            editor.PutString(_DEVICE_UNIQUE_ID_KEY, deviceUniqueId);
                            editor.PutInt(_UNIQUE_ID_TYPE_KEY, (int)uniqueIdType);
                            // Commit writes synchronously, so the values are on disk before
                            // InitialiseApplication moves on.
                            editor.Commit();
                        }
                    }
                }

                DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(SetAndSaveDeviceUniqueId))}DeviceUniqueId:{deviceUniqueId} [Type:{uniqueIdType}] Loaded.");
            }
            catch (Exception e)
            {
                DebugLogWriter.Instance.WriteLog($"{GetDeviceUniqueIdLogPrefix(nameof(SetAndSaveDeviceUniqueId))} failed with exception: {e.Message}");
                DebugLogWriter.Instance.WriteExceptionLog(GetDeviceUniqueIdLogPrefix(nameof(SetAndSaveDeviceUniqueId)), e);
            }
        }
    }
}
