/*
 * Gathers shared static helpers for the Android scanning app: GS1 barcode rules, hardware scanner
 * detection and control, dialogs, text sizing, error reporting, and stock and docket search.
 * Scanner state lives in the static fields _scannerType, _scanner and HasBuiltinScanner.
 * CheckBarcodeScanner fills them once, and the enable, disable and register calls then forward to
 * the hardware scanner that was found, or do nothing when none was. Exception handlers route by
 * exact exception type to one handler each, which writes the local debug log, usually reports to
 * App Center, and shows an info dialog on the UI thread. Docket and stock searches parse the
 * scanned barcode into GS1 fields, run a field search and a raw-barcode search at the same time,
 * and return one result by a fixed precedence.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN.WMS;
using Obdero.Contracts.Frontend.Dockets.GetDockets;
using Obdero.ErpShared.Enums.Docket;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.GetAllocatableStock;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.AppCenter.Crashes;
using SmartSCAN.UIClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Http;
using Android.Support.V7.Widget;
using Android.OS;
using SmartSCAN.Misc;
using Android.Views.InputMethods;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using System.Threading.Tasks;
using System.Threading;
using Environment = System.Environment;

namespace SmartSCAN
{
    /// <summary>
    /// The class is static, so every field is process-wide. The cached scanner, device style and AI
    /// dictionary keep their values for the life of the app process.
    /// </summary>
    public static class HelperFunctions
    {
        #region // misc //

        /// <summary>
        /// Joins the two parts as "Class.Method", so ("Dockets", "Load") gives "Dockets.Load".
        /// String concatenation turns a null part into an empty string instead of throwing.
        /// </summary>
        public static string GetCallingMethodName(string className, string callingMethodName)
        {
            return className + "." + callingMethodName;
        }

        /// <summary>
        /// Every part is optional: an optional sign, at most two digits, an optional dot, then any
        /// digits, all with lazy quantifiers. Without anchors it therefore also matches an empty
        /// string. "-18.5" fits the full shape.
        /// </summary>
        public static readonly string TemperatureRegex = "[\\+-]?\\d{0,2}?\\.?\\d*?";

        public const string DEGREES_CELSIUS = "°C";

        /// <summary>
        /// Unix epoch in UTC. Java and Android timestamps count milliseconds from this point.
        /// </summary>
        private static DateTime _javaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Adds the milliseconds to _javaEpoch, so 86,400,000 gives midnight UTC one day after the
        /// epoch. Negative values give times before the epoch.
        /// </summary>
        public static DateTime DotNetTimeUTC(long milliseconds)
        {
            return _javaEpoch.AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// The aliases below reuse existing values, so ScanGtinForPick equals AllGtinsScanned (3).
        /// A switch cannot list both as separate cases, because duplicate constant case labels do
        /// not compile.
        /// </summary>
        public enum ActivityRequestCodes
        {
            None = 0,
            SelectLicencePlate = 1,
            SelectSubstitution = 2,
            AllGtinsScanned = 3,
            GS1128BarcodeScanned = 4,
            AvailableSOH = 5,
            GtinOrProductCode = 6,
            ManifestListActivity = 7,
            Relocate = 8,
            TrailerLoadListActivity = 9,
            OutwardsSerialCaptureListActivity = 10,
            InwardsSerialCaptureActivity = 11,
            ReplenishmentSourceUpdated = 12,
            RecordTemperature = 13,
            PickByLocation = 14,
            // PickDocketActivity's names (ActivityRequestCode)
            SelectLicence = SelectLicencePlate,
            ScanGtinForPick = AllGtinsScanned,
            GS1128Barcode = GS1128BarcodeScanned,
            CustomPickWorkflow = Relocate,
            OutwardsSerialCapture = OutwardsSerialCaptureListActivity
        }

        #endregion

        #region // destination validation //

        /// <summary>
        /// Each member carries a Display attribute with a long name and a two-letter short name.
        /// GenerateDestinationWarning puts type.DisplayName() into the opening sentence and
        /// type.ShortName() at the start of the load line.
        /// </summary>
        public enum DestinationWarningType
        {
            [Display(Name = "Manifest", ShortName = "MF")]
            Manifest,
            [Display(Name = "Trailer Load", ShortName = "TL")]
            TrailerLoad,
            [Display(Name = "Container Load", ShortName = "CL")]
            ContainerLoad,
            [Display(Name = "Trailer", ShortName = "TR")]
            Trailer,
            [Display(Name = "Trailer Bag", ShortName = "TB")]
            TrailerBag,
            [Display(Name = "Delivery Load", ShortName = "DL")]
            LoadingDelivery,
            [Display(Name = "Transfer Load", ShortName = "TF")]
            LoadingTransfer
        }

        public const string DESTINATION_WARNING_TITLE = "Destination Warning";

        /// <summary>
        /// Composite format: {0} is the newline, {1} the consignment number, {2} the load number,
        /// {3} and {4} the two destinations, {5} the type's display name and {6} its short name.
        /// Each {0}{0} leaves a blank line between the heading, the two detail lines and the
        /// closing question.
        /// </summary>
        private const string _DESTINATION_WANRNING_TEMPLATE =
            "Consignment destination does not match {5} destination." + "{0}{0}" +
            "CN: {1} destination = {3}{0}" +
            "{6}: {2} destination = {4}{0}{0}" +
            "Are you sure you want to continue?";

        /// <summary>
        /// Arguments are passed in the order the template indexes expect. With consignment "C1"
        /// bound for "SYD" and load "L7" bound for "MEL", the body reads "CN: C1 destination =
        /// SYD", then a line that starts with the short name and ends "L7 destination = MEL".
        /// </summary>
        public static string GenerateDestinationWarning(string consignmentNumber, string loadNumber, string consignmentDestination,
            string loadDestination, DestinationWarningType type)
        {
            return string.Format(_DESTINATION_WANRNING_TEMPLATE, Environment.NewLine, consignmentNumber, loadNumber,
                consignmentDestination, loadDestination, type.DisplayName(), type.ShortName());
        }

        #endregion

        #region // common dialogs and messages //

        /// <summary>
        /// No-op click handler. An AlertDialog button closes its dialog after the handler runs, so
        /// this still lets "ok" close it.
        /// </summary>
        internal static void DoNothingDialogButtonClick(object sender, DialogClickEventArgs args)
        {
        }

        public static void ShowInfoDialog(Activity activityInstance, string title, string messge,
            EventHandler<DialogClickEventArgs> onClickListenerHandler = null)
        {
            // Posts the dialog to the UI thread, so callers on background threads, such as the
            // exception handlers below, can use it. The method returns before the dialog is shown.
            activityInstance.RunOnUiThread(() =>
            {
                try
                {
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(activityInstance);
                    alert.SetTitle(title);
                    alert.SetMessage(messge);
                    // A null handler is swapped for DoNothingDialogButtonClick, so the dialog
                    // always has an "ok" button that closes it.
                    if (onClickListenerHandler != null)
                    {
                        alert.SetPositiveButton("ok", onClickListenerHandler);
                    }
                    else
                    {
                        alert.SetPositiveButton("ok", DoNothingDialogButtonClick);
                    }

                    Dialog dialog3 = alert.Create();
                    dialog3.Show();
                }
                catch (System.Exception ex)
                {
                    // Any failure while building or showing the dialog is reported to App Center
                    // instead of crashing the UI thread. In that case the user sees nothing.
                    Crashes.TrackError(ex);
                }
            });
        }

        #endregion

        #region // WISCANDONET specific //
        /// <summary>
        /// GS1 application identifiers that begin each element of a GS1-128 barcode. The three
        /// marked Fixed are followed by values of set length in GS1AIInstructions: 18, 14 and 14
        /// digits.
        /// </summary>
        public const string AI_SSCC = "00"; // Fixed
        public const string AI_GTIN = "01"; // Fixed
        public const string AI_GTINB = "02"; // Fixed

        public const string AI_Batch = "10";
        public const string AI_ProductionDate = "11";
        public const string AI_DueDate = "12";
        public const string AI_PackingDate = "13";
        public const string AI_BestBeforeDate = "15";
        public const string AI_SellByDate = "16";
        public const string AI_ExpirationDate = "17";

        public const string AI_CountOfTradeitems = "37";

        public const string AI_SerialNumber = "21";

        /// <summary>
        /// Both product code identifiers are defined, but only the three-digit AI_PRODUCT_CODE_LONG
        /// is a key in GS1AIInstructions. The same holds for AI_DECIMAL_QTY_LONG below.
        /// </summary>
        public const string AI_PRODUCT_CODE_SHORT = "24";
        public const string AI_PRODUCT_CODE_LONG = "240";


        public const string AI_PRODUCT_VARIANT = "20";

        public const string AI_DECIMAL_QTY_SHORT = "31"; // For 0 To 3 decimals
        public const string AI_DECIMAL_QTY_LONG = "311"; // For 0 To 5 decimals

        /// <summary>
        /// Date elements hold six digits in year-month-day order, which matches their length
        /// entries of 6 to 6 in GS1AIInstructions.
        /// </summary>
        public const string AI_DateFormat = "yyMMdd";
        /// <summary>
        /// Codes stored in AIInstructions.Type: 1 for dates, 2 for alphanumeric and 3 for numeric.
        /// The dictionary tags its date identifiers with the numeric code 3, not AI_DateType.
        /// </summary>
        public const int AI_NumericType = 3;
        public const int AI_DateType = 1;
        public const int AI_AlphaNumbericType = 2;

        /// <summary>
        /// Describes one GS1 application identifier: its code, a label, the allowed value length
        /// range and a type code. The constructor does not set AIValue.
        /// </summary>
        public class AIInstructions
        {
            public string AICode { get; set; }
            public string AIValue { get; set; }
            public string Description { get; set; }
            public int MaxLength { get; set; }
            public int MinLength { get; set; }
            public int Type { get; set; }

            public AIInstructions(string aiCode, string description, int minLen, int maxLen, int type)
            {
                AICode = aiCode;
                MaxLength = maxLen;
                MinLength = minLen;
                Type = type;
                Description = description;
            }
        }


        /// <summary>
        /// Cache behind GS1AIInstructions, null until the property is first read.
        /// </summary>
        private static Dictionary<string, AIInstructions> _gsi_dictionary = null;

        /// <summary>
        /// Builds the identifier table on first read and returns the same instance afterwards, so a
        /// caller that modifies it changes it for every caller. Keys are the AI strings, and each
        /// value gives the allowed length of the data that follows: "00" needs exactly 18 digits,
        /// while "10" accepts 1 to 20 characters. Dictionary.Add throws on a repeated key, so each
        /// identifier may appear only once here.
        /// </summary>
        public static Dictionary<string, AIInstructions> GS1AIInstructions
        {
            get
            {
                if (_gsi_dictionary == null)
                {
                    Dictionary<string, AIInstructions> aiinstr = new Dictionary<string, AIInstructions>();
                    aiinstr.Add(AI_SSCC,
                        new AIInstructions(AI_SSCC, "SSCC", 18, 18, AI_NumericType));

                    aiinstr.Add(AI_GTIN,
                        new AIInstructions(AI_GTIN, "GTIN", 14, 14, AI_NumericType));

                    aiinstr.Add(AI_GTINB,
                        new AIInstructions(AI_GTINB, "GTIN", 14, 14, AI_NumericType));

                    aiinstr.Add(AI_Batch,
                        new AIInstructions(AI_Batch, "Batch Number", 1, 20, AI_AlphaNumbericType));

                    aiinstr.Add(AI_ProductionDate,
                        new AIInstructions(AI_ProductionDate, "Production Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_DueDate,
                        new AIInstructions(AI_DueDate, "Due Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_PackingDate,
                        new AIInstructions(AI_PackingDate, "Packaging Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_BestBeforeDate,
                        new AIInstructions(AI_BestBeforeDate, "Best Before Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_SellByDate,
                        new AIInstructions(AI_SellByDate, "Sell By Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_ExpirationDate,
                        new AIInstructions(AI_ExpirationDate, "Expiration Date", 6, 6, AI_NumericType));

                    aiinstr.Add(AI_CountOfTradeitems,
                        new AIInstructions(AI_CountOfTradeitems, "Count of Trade Items", 1, 8, AI_NumericType));

                    aiinstr.Add(AI_SerialNumber,
                        new AIInstructions(AI_SerialNumber, "Serial Number", 1, 20, AI_AlphaNumbericType));

                    aiinstr.Add(AI_PRODUCT_CODE_LONG,
                        new AIInstructions(AI_PRODUCT_CODE_LONG, "Product Code", 1, 30, AI_AlphaNumbericType));

                    aiinstr.Add(AI_PRODUCT_VARIANT,
                        new AIInstructions(AI_PRODUCT_VARIANT, "Product Variant", 2, 2, AI_NumericType));

                    aiinstr.Add(AI_DECIMAL_QTY_LONG,
                        new AIInstructions(AI_DECIMAL_QTY_LONG, "Decimal Qty", 1, 10, AI_NumericType));

                    _gsi_dictionary = aiinstr;
                }

                return _gsi_dictionary;
            }
        }

        /// <summary>
        /// True only for a 20-character barcode that starts with the SSCC identifier, which is "00"
        /// plus the 18-digit SSCC. A bare 18-digit SSCC returns false, and a null barcode throws.
        /// </summary>
        public static bool IsSSCCBarcode(string barcode)
        {
            return barcode.Length == 20 && barcode.Substring(0, 2) == AI_SSCC;
        }

        /// <summary>
        /// Checks the scan against the configured freight LPN prefixes. Blank prefixes are skipped
        /// so that an empty prefix cannot match every barcode. StartsWith here is case-sensitive
        /// and culture-aware, and an empty list gives false.
        /// </summary>
        public static bool IsValidLPNPrefix(string barcode)
        {
            return Database.Instance.FreightLPNPrefixList.Any(prefix => !string.IsNullOrWhiteSpace(prefix) && barcode.StartsWith(prefix));
        }

        /// <summary>
        /// Returns the first job whose licence plate equals the barcode ignoring case, or whose
        /// SSCC matches with or without the "00" identifier in front. A job with Sscc
        /// "012345678901234567" matches the scan "00012345678901234567". Returns null when nothing
        /// matches, and a job whose LicensePlateNumber is null throws at ToLower.
        /// </summary>
        public static UIPickJob PickJobByLicensePlate(IEnumerable<UIPickJob> pickJobs, string barcode)
        {
            return pickJobs.Where(f => (f.LicensePlateNumber.ToLower() == barcode.ToLower()) ||
                                       (!string.IsNullOrEmpty(f.Sscc) && AI_SSCC + f.Sscc == barcode) ||
                                       (f.Sscc == barcode))
                .FirstOrDefault();
        }


        #endregion

        #region // hide soft input //

        /// <summary>
        /// Hides the soft input.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="view">View.</param>
        public static void HideSoftInput(Activity activity, View view = null)
        {
            InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            // When no view is given, the focused view is used, or a new unattached View when
            // nothing has focus, so the token lookup below always has an object to call.
            if (view == null)
            {
                view = activity.CurrentFocus ?? new View(activity);
            }

            // No flags are passed, so the keyboard is hidden for the window that owns the token.
            imm.HideSoftInputFromWindow(view.ApplicationWindowToken, 0);
        }

        #endregion

        #region // common services functions //

        /// <summary>
        /// Sets job.LocationCountRemaining to the total location count minus the number of
        /// completed location barcodes stored for the job. LocationCount 10 with the stored string
        /// "A1,A2,A3" gives 7. Nothing clamps the result, so more stored barcodes than locations
        /// gives a negative count.
        /// </summary>
        public static void UpdateStocktakeJobLocationsRemaining(DTOStockTakeJob job)
        {
            JobCompletedLocations locs = Database.Instance.StockTakeJobCompletedLocations(job.jobId);
            List<string> completedLocs = null;
            if (locs != null)
            {
                // Completed barcodes are stored as one comma-separated string. An empty string
                // splits into a single empty entry, which counts as one.
                completedLocs = locs.barcodes.Split(',').ToList();
            }

            int locCount = job.LocationCount;
            // When the job has no LocationCount, the length of locationsPlusBarcodes is used in
            // its place.
            if (locCount == 0 && job.locationsPlusBarcodes?.Count() > 0) // only for jobs prior to app update
            {
                locCount = job.locationsPlusBarcodes.Count();
            }

            // No stored record, or a stored list with no entries, leaves every location remaining.
            if (completedLocs != null && completedLocs.Count > 0)
            {
                job.LocationCountRemaining = locCount - completedLocs.Count();
            }
            else
            {
                job.LocationCountRemaining = locCount;
            }
        }

        #endregion

        #region // build in barcode scanning //

        public static bool IsScanningAllowed = true;

        /// <summary>
        /// Set when a hardware scanner class is found on the device. While it stays false,
        /// CheckBarcodeScanner falls back to the camera scanner.
        /// </summary>
        public static bool HasBuiltinScanner = false;

        public enum HardwareScannerType
        {
            NotSet,
            NotAvailable,
            EMDK,
            GETAC,
            Honeywell
        }

        /// <summary>
        /// Stays NotSet until detection runs. HasScannerAsync checks it so that detection runs only
        /// on the first call.
        /// </summary>
        private static HardwareScannerType _scannerType = HardwareScannerType.NotSet;

        /// <summary>
        /// The detected hardware scanner. It stays null when none was found, which turns the
        /// enable, disable and registration helpers into no-ops.
        /// </summary>
        private static IBarcodeScanner _scanner = null;

        /// <summary>
        /// Detects the scanner by probing for vendor classes. The EMDK probe always runs first, and
        /// when it succeeds it sets _scannerType, which skips the Honeywell probe. When neither
        /// class exists, the type becomes NotAvailable and the ZXing camera scanner is initialised
        /// with the application instance.
        /// </summary>
        public async static Task CheckBarcodeScanner()
        {
            // only need to do this one time
            CheckEmdkScanner();

            if (_scannerType == HardwareScannerType.NotSet)
            {
                await CheckHoneywellScanner();
            }

            if (!HasBuiltinScanner)
            {
                // Recording NotAvailable here lets HasScannerAsync skip detection on later calls.
                _scannerType = HardwareScannerType.NotAvailable;

                // seems as though we need to catch this here for the xamarin android support bug:
                // System.IndexOutOfRangeException': Array index is out of range. From native method
                // Even though it is documented not to call this twice way back in 2014
                ZXing.Mobile.MobileBarcodeScanner.Initialize(SmartSCANApp.Instance);
            }
        }

        /// <summary>
        /// Class.ForName throws ClassNotFoundException when the Honeywell reader class is absent,
        /// and that is the only exception caught here. Anything InitScanner throws reaches the
        /// caller, after the type and flag have already been set.
        /// </summary>
        private async static Task CheckHoneywellScanner()
        {
            try
            {
                Java.Lang.Class classo = Java.Lang.Class.ForName("com.honeywell.aidc.BarcodeReader");
                HasBuiltinScanner = true;
                _scannerType = HardwareScannerType.Honeywell;
                DebugLogWriter.Instance.WriteLog("Use Honeywell.AIDC.BarcodeReader");
                await HoneywellScanner.Instance.InitScanner();
                _scanner = HoneywellScanner.Instance;
            }
            catch (Java.Lang.ClassNotFoundException cne)
            {
                // No Honeywell !
            }
        }

        /// <summary>
        /// Same probe for the EMDK manager class, but with no initialisation call. _scanner is set
        /// to the EMDK singleton as soon as the class is found.
        /// </summary>
        private static void CheckEmdkScanner()
        {
            try
            {
                Java.Lang.Class classo = Java.Lang.Class.ForName("com.symbol.emdk.EMDKManager");
                HasBuiltinScanner = true;
                _scannerType = HardwareScannerType.EMDK;
                DebugLogWriter.Instance.WriteLog("Use EMDKManager");
                _scanner = EMDKScanner.Instance;
            }
            catch (Java.Lang.ClassNotFoundException cne)
            {
                // No EMDK !
            }
        }

        /// <summary>
        /// Runs detection on first use, then answers from the cached type. It returns false only
        /// once detection has recorded NotAvailable.
        /// </summary>
        public async static Task<bool> HasScannerAsync()
        {
            if (_scannerType == HardwareScannerType.NotSet)
            {
                await CheckBarcodeScanner();
            }

            return !(_scannerType == HardwareScannerType.NotAvailable);
        }

        /// <summary>
        /// calledFrom is passed through to the scanner as a label, for example "Orientation shift"
        /// from IsLandscape. Nothing happens when there is no hardware scanner.
        /// </summary>
        public async static Task DisableScannerAsync(string calledFrom)
        {
            if (_scanner != null)
            {
                await _scanner.DisableScanner(calledFrom);
            }
        }

        /// <summary>
        /// Enables the hardware scanner if one exists. Then, when both an activity and a field are
        /// given, it moves focus to the barcode field on the UI thread, but only if the field lacks
        /// focus and its window is visible.
        /// </summary>
        public async static Task EnableScannerAsync(string calledFrom,
            Activity callingActivity = null, EditText barcodeField = null)
        {
            if (_scanner != null)
            {
                await _scanner.EnableScanner(calledFrom);
            }

            if ((callingActivity != null) && (barcodeField != null))
            {
                callingActivity.RunOnUiThread(() =>
                {
                    if (!barcodeField.IsFocused && barcodeField.WindowVisibility == ViewStates.Visible)
                    {
                        barcodeField.RequestFocus();
                    }
                });
            }
        }

        /// <summary>
        /// Reports the hardware scanner's own IsEnabled flag, or false when there is no hardware
        /// scanner.
        /// </summary>
        public static bool IsHardwareScannerEnabled()
        {
            bool status = false;
            if (_scanner != null)
            {
                status = _scanner.IsEnabled;
            }

            return status;
        }

        /// <summary>
        /// Signature of the handler that receives each decoded barcode string from the hardware
        /// scanner.
        /// </summary>
        public delegate void SuccessfulScanDelegate(string barcode);

        public delegate void BarcodeScanErrorDelegate(string scanService, string error);

        /// <summary>
        /// Hands the handler to the current scanner. Call this after CheckBarcodeScanner has run:
        /// before then _scanner is null and the handler is silently dropped.
        /// </summary>
        public static void RegisterSuccessfulScan(SuccessfulScanDelegate scannedBarcodeHandler)
        {
            if (_scanner != null)
            {
                _scanner.RegisterSuccessfulScan(scannedBarcodeHandler);
            }
        }

        /// <summary>
        /// Detaches the scanner's handler. It is the counterpart of RegisterSuccessfulScan and
        /// stops scans from reaching the handler registered there.
        /// </summary>
        public static void UnregisterSuccessfulScan()
        {
            if (_scanner != null)
            {
                _scanner.UnregisterSuccessfulScan();
            }
        }

        #endregion

        #region // device style check //

        /// <summary>
        /// Compares the screen's width and height in dp. A null context or any exception gives
        /// false.
        /// </summary>
        public static bool IsLandscape(Context ctx)
        {
            try
            {
                if (ctx != null)
                {
                    var displayMetrics = ctx.Resources.DisplayMetrics;
                    var dpWidth = ConvertPixelsToDp(displayMetrics.WidthPixels, ctx);
                    var dpHeight = ConvertPixelsToDp(displayMetrics.HeightPixels, ctx);

                    // A 1920 by 1080 pixel screen at density 3 compares 640 with 360 dp and
                    // returns true.
                    return dpWidth > dpHeight;
                }

                return false; // Assuming phone
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                return false;
            }
            finally
            {
                // The finally block runs on every return path, so each call also re-enables the
                // scanner. That task is not awaited, so the method returns before it finishes.
                EnableScannerAsync("Orientation shift");
            }
        }

        public enum DeviceStyle
        {
            NotSet,
            Phone,
            Tablet
        }

        /// <summary>
        /// Cached after the first IsTablet call, so later calls ignore the context they are given.
        /// </summary>
        private static DeviceStyle _deviceStyle = DeviceStyle.NotSet;

        /// <summary>
        /// Classifies the device by physical diagonal, computed from whole inches because each
        /// dimension is truncated to an integer before the squares are summed. A 1080 by 1920
        /// screen at 480 dpi gives 2 and 4 inches, a diagonal of about 4.47, and counts as a phone.
        /// A diagonal of six or more counts as a tablet.
        /// </summary>
        public static bool IsTablet(Context ctx)
        {
            if (_deviceStyle == DeviceStyle.NotSet)
            {
                DisplayMetrics metrics = ctx.Resources.DisplayMetrics;
                var dens = (int)metrics.DensityDpi;
                var dwInches = (int)(metrics.WidthPixels * 1.0 / dens);
                int dhInches = (int)(metrics.HeightPixels * 1.0) / dens;

                // Calculate physical size
                double physSize = Math.Sqrt((dwInches * dwInches) + (dhInches * dhInches));
                _deviceStyle = physSize >= 6 ? DeviceStyle.Tablet : DeviceStyle.Phone;
            }

            return _deviceStyle == DeviceStyle.Tablet;
        }


        /// <summary>
        /// Divides pixels by the display density and truncates, so 1080 px at density 3 gives 360
        /// dp.
        /// </summary>
        private static int ConvertPixelsToDp(float pixelValue, Context ctx)
        {
            var dp = (int)(pixelValue / ctx.Resources.DisplayMetrics.Density);
            return dp;
        }

        /// <summary>
        /// Reads the system resources instead of an activity context, so no context is needed. The
        /// result is truncated the same way as in ConvertPixelsToDp.
        /// </summary>
        public static int ScreenWidthDp()
        {
            DisplayMetrics metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            var dw = (int)(metrics.WidthPixels / metrics.Density);
            return dw;
        }

        /// <summary>
        /// Height counterpart of ScreenWidthDp, also truncated to whole dp.
        /// </summary>
        public static int ScreenHeightDp()
        {
            DisplayMetrics metrics = Android.Content.Res.Resources.System.DisplayMetrics;
            var dh = (int)(metrics.HeightPixels / metrics.Density);
            return dh;
        }

        #endregion

        #region // Resizing label fonts //

        /// <summary>
        /// Extension that waits for the next global layout pass, reads the view's left edge in
        /// screen coordinates and passes it to the callback once. The handler removes itself from
        /// the same observer it was added to, which is why delg is declared before the lambda that
        /// refers to it. If no layout pass follows, the callback never runs.
        /// </summary>
        public static void GetViewXCoord(this View view, Action<int> callback)
        {
            try
            {
                var vto = view.ViewTreeObserver;
                EventHandler delg = null;
                delg = (a, d) =>
                {
                    var location = new int[2];
                    view.GetLocationOnScreen(location);
                    callback(location[0]);

                    // Unsubscribing here stops the callback from firing again on every later
                    // layout.
                    vto.GlobalLayout -= delg;
                };

                vto.GlobalLayout += delg;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Shrinks view1's font when its text is wider than the gap between the left edges of view1
        /// and view2, both measured after layout. x1 stays -1 until view1's callback runs, so if
        /// view2's callback runs first, the gap is never measured and nothing is resized. With
        /// view1 at x 40 and view2 at x 400, the text must fit in 360 pixels.
        /// </summary>
        public static void ResizeFontIfTextTooLong(TextView view1, TextView view2)
        {
            int x1 = -1; // if this value is -1 then the UI has not been drawn so don't resize here

            view1.GetViewXCoord(x => x1 = x);
            view2.GetViewXCoord(x =>
            {
                if (x1 > -1)
                {
                    ResizeFontIfTooBig((x - x1), view1);
                }
            });
        }

        /// <summary>
        /// Single-view form, where the space runs from the view's left edge to the right edge of
        /// the display. A 1080-pixel display with the view at x 200 leaves 880 pixels.
        /// </summary>
        public static void ResizeFontIfTextTooLong(TextView view1)
        {
            DisplayMetrics metrics = Android.Content.Res.Resources.System.DisplayMetrics;

            view1.GetViewXCoord(x => ResizeFontIfTooBig((metrics.WidthPixels - x), view1));
        }

        // confusion between scale-independent pixels used in XML layout (.axml) and my calcs here,
        // use a simple process to be safe
        private static void ResizeFontIfTooBig(int pixelsBetween, TextView view1)
        {
            // Leaves the font alone only when the measured text is strictly narrower than the
            // space, so text exactly as wide as the space is shrunk too. Failures such as a null
            // text are reported to App Center.
            try
            {
                int textLen = CalcTextLengthInPixels(view1, view1.Text);
                if (textLen < pixelsBetween)
                {
                    return;
                }

                ResizeFontTooFitSpace(pixelsBetween, view1);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        // this has a large loop deliberately to make sure the smallest font becomes small
        private static void ResizeFontTooFitSpace(int pixelsBetween, TextView view1)
        {
            // Works on the view's own Paint, so each size tried changes that Paint while the loop
            // measures.
            string s = view1.Text;
            int len = 0;

            Rect bounds = new Rect();
            Paint p = view1.Paint;
            float fontSize = p.TextSize;

            // Lowers the size by 5 pixels at least once, and keeps going while the text is still
            // as wide as the space and the size is above 10. Starting from 38 the sizes tried are
            // 33, 28, 23 and so on, and the last step can end below 10, such as 8 after 13.
            do
            {
                fontSize -= 5;
                p.TextSize = fontSize;
                p.GetTextBounds(s, 0, s.Length, bounds);
                len = bounds.Width();
            } while (len >= pixelsBetween && fontSize > 10);

            // Paint.TextSize is in pixels, so the result is applied with the pixel unit rather
            // than sp.
            view1.SetTextSize(ComplexUnitType.Px, fontSize);
        }


        /// <summary>
        /// On API 23 and later the colour resource is resolved through the GetColor overload that
        /// takes a theme, and before that through the single-argument overload. If the first
        /// attempt throws, the single-argument overload is tried once more outside any handler, so
        /// an invalid id still throws from here.
        /// </summary>
        public static void SetTextColor(EditText e, int id)
        {
            try
            {
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    e.SetTextColor(Application.Context.Resources.GetColor(id, null));
                }
                else
                {
                    e.SetTextColor(Application.Context.Resources.GetColor(id));
                }
            }
            catch (System.Exception ex)
            {
                e.SetTextColor(Application.Context.Resources.GetColor(id));
            }
        }

        /// <summary>
        /// TextView twin of the EditText overload, with the same version check and fallback.
        /// </summary>
        public static void SetTextColor(TextView t, int id)
        {
            try
            {
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    t.SetTextColor(Application.Context.Resources.GetColor(id, null));
                }
                else
                {
                    t.SetTextColor(Application.Context.Resources.GetColor(id));
                }
            }
            catch (System.Exception ex)
            {
                t.SetTextColor(Application.Context.Resources.GetColor(id));
            }
        }

        /// <summary>
        /// True when the text's measured width plus padding exceeds the screen width in pixels.
        /// Padding is given in dp and rounded to pixels: 15 dp at density 1.5 gives 22.5, plus 0.5,
        /// truncated to 23 pixels.
        /// </summary>
        public static bool TextTooWide(string displayText, Paint textPaint, int padding, DisplayMetrics displayMetrics)
        {
            Rect textBounds = new Rect();
            textPaint.GetTextBounds(displayText, 0, displayText.Length, textBounds);
            int textWidth = textBounds.Width(); //< measured using eg. textPaint.measureText(displayText).
            int wantedPadding = (int)(padding * displayMetrics.Density + 0.5f);
            int totalWidth = textWidth + wantedPadding;

            return totalWidth > displayMetrics.WidthPixels;
        }

        /// <summary>
        /// Measures the ink bounds of the text with the view's current Paint, so the result follows
        /// the view's font size. A null text throws.
        /// </summary>
        public static int CalcTextLengthInPixels(TextView textView, string text)
        {
            // calculate pixels taken up in the given fontsize as points I think since device screen more or less shouldn't matter
            Rect textBounds = new Rect();
            Paint p = textView.Paint;
            p.GetTextBounds(text, 0, text.Length, textBounds);
            int textWidth = textBounds.Width();
            return textWidth;
        }

        #endregion

        #region // exception handlers //

        /// <summary>
        /// Builds the properties attached to App Center error reports: a local time stamp with day,
        /// month and time but no year, the caller's description, the server base URL and the device
        /// ID. A null where is stored as given, since Dictionary rejects only null keys.
        /// </summary>
        public static Dictionary<string, string> AppCenterBasics(string where)
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            props.Add("When", System.DateTime.Now.ToString("dd/MM HH:mm:ss"));
            props.Add("Where", where);
            props.Add("Destination", Database.BaseUrl);
            props.Add("DeviceID", Database.DeviceUniqueID);
            return props;
        }

        /// <summary>
        /// Routes an exception to the matching handler by exact type, so subclasses of these types
        /// fall through to HandleGeneralException. An AggregateException is unwrapped one level,
        /// through InnerException only. If that inner exception is not one of the three handled
        /// types, the whole aggregate goes to the general handler.
        /// </summary>
        public static void HandleQueryException(System.Exception ex, string desc,
            EventHandler<DialogClickEventArgs> okHandler, Activity a)
        {
            if (ex.GetType() == typeof(System.Threading.Tasks.TaskCanceledException))
            {
                HandleTaskCancelledException((System.Threading.Tasks.TaskCanceledException)ex, desc, okHandler, a);
                return;
            }

            if (ex.GetType() == typeof(System.Net.WebException))
            {
                HandleWebException((System.Net.WebException)ex, desc, okHandler, a);
                return;
            }

            // can get a HttpRequestException when network is setting up
            if (ex.GetType() == typeof(System.Net.Http.HttpRequestException))
            {
                HandleHttpRequestException((System.Net.Http.HttpRequestException)ex, desc, okHandler, a);
                return;
            }

            // async exceptions get returned through exception AggregateException
            // with the actual being in InnerException
            if (ex.GetType() == typeof(System.AggregateException))
            {
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.GetType() == typeof(System.Threading.Tasks.TaskCanceledException))
                    {
                        HandleTaskCancelledException((TaskCanceledException)ex.InnerException, desc, okHandler, a);
                        return;
                    }

                    if (ex.InnerException.GetType() == typeof(System.Net.WebException))
                    {
                        HandleWebException((WebException)ex.InnerException, desc, okHandler, a);
                        return;
                    }

                    // can get a HttpRequestException when network is setting up
                    if (ex.InnerException.GetType() == typeof(System.Net.Http.HttpRequestException))
                    {
                        HandleHttpRequestException((HttpRequestException)ex.InnerException, desc, okHandler, a);
                        return;
                    }
                }

                HandleGeneralException(ex, desc, okHandler, a);
                return;
            }

            HandleGeneralException(ex, desc, okHandler, a);
        }

        /// <summary>
        /// Fills the dialog title and message from the last HTTP status of a REST call that
        /// returned nothing. Status 500 and 404 get fixed texts; any other code is shown by its
        /// enum name with its reason, such as "Response Code:BadGateway Reason:" followed by the
        /// reason text.
        /// </summary>
        public static void HandleNullRestResponse(RestServiceFunctions rest, ref string title, ref string message)
        {
            if (rest.LastResponseCode == HttpStatusCode.InternalServerError)
            {
                title = "Server Error";
                message = "Internal Server Error";
            }
            else if (rest.LastResponseCode == HttpStatusCode.NotFound)
            {
                title = "Server Error";
                message = "Server function not found";
            }
            else
            {
                title = "Response Error";
                message = $"Response Code:{rest.LastResponseCode} Reason:{rest.LastResponseReason}";
            }
        }

        /// <summary>
        /// Fallback handler. It writes the exception to the debug log, shows its Message in an
        /// "Error" dialog and sends it to the server error log through a fresh RestServiceFunctions
        /// instance. Unlike the network handlers, it neither reports to App Center nor re-enables
        /// the scanner.
        /// </summary>
        public static void HandleGeneralException(System.Exception ex, string desc,
            EventHandler<DialogClickEventArgs> okHandler, Activity a)
        {
            DebugLogWriter.Instance.WriteExceptionLog(desc, ex);
            ShowInfoDialog(a, "Error", ex.Message, okHandler);
            RestServiceFunctions rest = new RestServiceFunctions(); // ignoring anything in any NetworkExceptionHandler event
            rest.LogError(ex, desc);
        }

        /// <summary>
        /// Handles a timed-out or cancelled request: it writes two local log entries, reports to
        /// App Center with the basic properties and tells the user the server took too long. The
        /// same message is shown whether the token was cancelled or the request simply timed out.
        /// </summary>
        public static void HandleTaskCancelledException(System.Threading.Tasks.TaskCanceledException tcex, string desc,
            EventHandler<DialogClickEventArgs> okHandler, Activity a)
        {
            #region
            var canceller = ((System.Threading.Tasks.TaskCanceledException)tcex).CancellationToken;
            bool reason = ((System.Threading.Tasks.TaskCanceledException)tcex).CancellationToken.IsCancellationRequested;
            DebugLogWriter.Instance.WriteLog(desc + " TaskCanceledException");
            DebugLogWriter.Instance.WriteExceptionLog(desc, tcex);

            #endregion

            Dictionary<string, string> props = AppCenterBasics(desc + " TaskCanceledException");
            Crashes.TrackError(tcex, props);
            ShowInfoDialog(a, "Server Timeout", "The server has taken too long to respond", okHandler);
        }

        /// <summary>
        /// When the HTTP error wraps a WebException, the WebException handler does the logging and
        /// shows the dialog. Otherwise the error is logged and reported here, with the same
        /// network-error dialog. The scanner is re-enabled on both paths, so the WebException path
        /// makes two enable calls, neither of them awaited.
        /// </summary>
        public static void HandleHttpRequestException(System.Net.Http.HttpRequestException hre, string desc,
            EventHandler<DialogClickEventArgs> okHandler, Activity a)
        {
            if ((hre.InnerException != null) && (hre.InnerException.GetType() == typeof(System.Net.WebException)))
            {
                HandleWebException((System.Net.WebException)hre.InnerException, desc, okHandler, a);
            }
            else
            {
                DebugLogWriter.Instance.WriteLog(desc + " HttpRequestException");
                DebugLogWriter.Instance.WriteExceptionLog(desc, hre);

                Dictionary<string, string> props = AppCenterBasics(desc + " HttpRequestException");
                Crashes.TrackError(hre, props);
                ShowInfoDialog(a, "App Exception", "A Network Error has occured", okHandler);
            }

            // cannot leave to locking due to async code
            EnableScannerAsync("NETWORK EXCEPTION SCANNER RESTART");
        }

        /// <summary>
        /// Logs locally, reports to App Center, shows the network-error dialog and restarts the
        /// scanner without awaiting it.
        /// </summary>
        public static void HandleWebException(System.Net.WebException wex, string desc,
            EventHandler<DialogClickEventArgs> okHandler, Activity a)
        {
            DebugLogWriter.Instance.WriteLog(desc + " WebException");
            DebugLogWriter.Instance.WriteExceptionLog(desc, wex);

            Dictionary<string, string> props = AppCenterBasics(desc + " WebException");
            Crashes.TrackError(wex, props);
            ShowInfoDialog(a, "App Exception", "A Network Error has occured", okHandler);
            // cannot leave to locking due to async code
            EnableScannerAsync("NETWORK EXCEPTION SCANNER RESTART");
        }

        #endregion

        #region // other mixed handy funcs //

        /// <summary>
        /// Guards _randm, because System.Random must not be used from several threads at once. The
        /// lock also keeps the time part and random part of one id together.
        /// </summary>
        private static object _messageIdLock = new object();
        private static Random _randm = new Random();

        /// <summary>
        /// Builds a 16-digit id from the UTC time formatted as yyMMddHHmmss plus a random 4-digit
        /// suffix. Next(1, 9999) yields 1 to 9998, and the padding turns 42 into "0042". Sixteen
        /// digits fit well within a long. Two ids taken in the same second collide only when their
        /// suffixes repeat.
        /// </summary>
        public static long UniqueTimeString
        {
            get
            {
                lock (_messageIdLock)
                {
                    string rndNumber = $"{_randm.Next(1, 9999):0000}"; // so number are in consistent length
                    string time = System.DateTime.UtcNow.ToString("yyMMddHHmmss");                    
                    return Int64.Parse(time + rndNumber);
                }
            }
        }

        /// <summary>
        /// Fills a freight detail card from one JobDetailLine. Every TextView argument is written
        /// to, so none may be null.
        /// </summary>
        public static void SetDetailLineFields(TextView DescriptionValue, JobDetailLine JobDetailLine, TextView ReceiverValue,
            TextView ProductHeaderValue, TextView QuantityValue, TextView CubeValue, TextView DimValue, TextView PalletSpaceValue, TextView WeightValue)
        {
            ReceiverValue.Text = JobDetailLine.ReceiverName;
            // The header is the group in upper case plus the product in brackets, so "chilled" and
            // "dairy" give "CHILLED (DAIRY)". When both are blank, the unit or "PALLET" is shown
            // instead.
            ProductHeaderValue.Text = (!string.IsNullOrWhiteSpace(JobDetailLine.FreightProductGroup) ? JobDetailLine.FreightProductGroup.ToUpper() : "") +
                (!string.IsNullOrWhiteSpace(JobDetailLine.FreightProduct) ? " (" + JobDetailLine.FreightProduct.ToUpper() + ")" : "");
            if (string.IsNullOrWhiteSpace(ProductHeaderValue.Text))
                ProductHeaderValue.Text = !string.IsNullOrWhiteSpace(JobDetailLine.Unit) ? JobDetailLine.Unit.ToUpper() : "PALLET";

            // A blank description hides the field entirely, so no empty row is left.
            if (string.IsNullOrWhiteSpace(JobDetailLine.Description))
            {
                DescriptionValue.Visibility = ViewStates.Gone;
            }
            else
            {
                DescriptionValue.Visibility = ViewStates.Visible;
                DescriptionValue.Text = JobDetailLine.Description;
            }
            QuantityValue.Text = JobDetailLine.Qty.ToString("F2");
            // The item count is appended without a space and made plural above 1, so Qty 2 with
            // ItemQty 3 shows "2.00(3 Items)".
            if (JobDetailLine.ItemQty > 0) QuantityValue.Text += $"({JobDetailLine.ItemQty:F0} Item{(JobDetailLine.ItemQty > 1 ? "s" : "")})";
            CubeValue.Text = (JobDetailLine.Cube.ToString("F2") + "m³");
            DimValue.Text = JobDetailLine.LWD;
            PalletSpaceValue.Text = JobDetailLine.PltSpaces.ToString("F2");
            // Weight is held in tonnes: 1.25 shows as "1250kgs" when the kilogram setting is on,
            // and as "1.25t" otherwise.
            if (Database.Instance.WeightAsKg)
            {
                WeightValue.Text = (JobDetailLine.Weight * 1000).ToString("F0") +
                    "kgs";
            }
            else
            {
                WeightValue.Text = JobDetailLine.Weight.ToString("F2") +
                    "t";
            }
        }

        /// <summary>
        /// Reads both temperature fields as decimals, treating blank as 0. decimal.Parse uses the
        /// current culture and throws FormatException on text such as "-". Nothing here checks that
        /// min is below max.
        /// </summary>
        public static (decimal, decimal) ValidateTemperatureInput(TextView minTempTextView, TextView maxTempTextView)
        {
            decimal minTemp = string.IsNullOrWhiteSpace(minTempTextView.Text) ? 0
                : decimal.Parse(minTempTextView.Text);

            decimal maxTemp = string.IsNullOrWhiteSpace(maxTempTextView.Text) ? 0
                : decimal.Parse(maxTempTextView.Text);

            return (minTemp, maxTemp);
        }

        /// <summary>
        /// Builds and shows the dialog straight away, with optional positive and negative buttons.
        /// Unlike ShowInfoDialog it does not switch threads, so it must be called on the UI thread.
        /// A false isCancelable stops the back button from closing it.
        /// </summary>
        public static void DisplayAlertDialog(Android.App.Activity activity, string title, string message,
            bool hasPosButton, string posButtonMessage, EventHandler<DialogClickEventArgs> posButtonEvent,
            bool hasNegButton, string negButtonMessage, EventHandler<DialogClickEventArgs> negButtonEvent, bool isCancelable)
        {
            Android.App.AlertDialog.Builder dialog3 = new Android.App.AlertDialog.Builder(activity);

            dialog3.SetTitle(title);
            dialog3.SetMessage(message);
            if (hasPosButton)
                dialog3.SetPositiveButton(posButtonMessage, posButtonEvent);
            if (hasNegButton)
                dialog3.SetNegativeButton(negButtonMessage, negButtonEvent);
            dialog3.SetCancelable(isCancelable);

            Dialog dialog = dialog3.Create();
            dialog.Show();
        }

        /// <summary>
        /// A null type maps to "Load", TrailerLoad to "Trailer Load", and any other value to
        /// "Container Load".
        /// </summary>
        public static string ResolveLoadTypeName(DTOTrailerLoadType.LoadType? loadType)
        {
            if (loadType == null)
                return "Load";
            return loadType == DTOTrailerLoadType.LoadType.TrailerLoad
                ? "Trailer Load"
                : "Container Load";
        }

        #region // wms extension functions //

        /// <summary>
        /// Converts the allocated quantity from base units into the measure unit when one exists,
        /// otherwise into the pick/put unit, and rounds to 2 places. 25 allocated with a conversion
        /// of 12 gives "2.08". A zero conversion throws DivideByZeroException.
        /// </summary>
        public static string GetAllocatedQuantitySummary(DTDetailedStockOnHand stock)
        {
            decimal baseQuantity;
            if (stock.MeasureUom == null)
            {
                baseQuantity = (decimal)stock.AllocatedQuantity / stock.PickPutProductUom.BaseConversion;
            }
            else
            {
                baseQuantity = (decimal)stock.AllocatedQuantity / stock.MeasureUom.BaseFactor;
            }

            return ($"{Math.Round(baseQuantity, 2).ToString()}");
        }

        /// <summary>
        /// Builds a display string from a quantity in base units. Without a measure unit, it rounds
        /// the handling quantity up, so 30 base units at 12 per "Carton" give "3 x Cartons". When
        /// the pick/put unit differs, it then adds the exact pick/put quantity, such as " with 30 x
        /// Units" at 1 per "Unit". With a measure unit, it always reports one handling unit plus
        /// the measured amount.
        /// </summary>
        public static string GetQuantitySummary(int baseQuantity, int pickPutProductUomId, int handlingProductUomId, int? measureUomId, 
            int pickPutProductUomBaseConversion, int handlingProductUomBaseConversion, int? measureUomBaseConversion, 
            string pickPutProductUomName, string handlingProductUomName, string measureUomName)
        {
            string summary = "";
            if (measureUomId == null)
            {
                decimal handlingQuantity = Math.Ceiling((decimal)baseQuantity / handlingProductUomBaseConversion);
                // Plural only above 1, so a single handling unit shows "1 x Carton".
                summary += $"{handlingQuantity} x {handlingProductUomName}{(handlingQuantity > 1 ? "s" : "")}";

                if (handlingProductUomId != pickPutProductUomId)
                {
                    decimal pickPutQuantity = (decimal)baseQuantity / pickPutProductUomBaseConversion;
                    // The 0.### format drops trailing zeros. The name is singular only at exactly
                    // 1, so 0.5 reads "0.5 x Units".
                    summary += $" with {pickPutQuantity:0.###} x {pickPutProductUomName}{(pickPutQuantity == 1 ? "" : "s")}";
                }
            }
            else
            {
                // 2500 base units with a measure conversion of 1000 and measure name "kg" give "1
                // x Carton @ 2.500 kg".
                decimal measureQuantity = (decimal)baseQuantity / (int)measureUomBaseConversion;
                summary = string.Format("1 x {0} @ {1:0.000} {2}", handlingProductUomName, measureQuantity, measureUomName);
            }

            return summary;
        }
        /// <summary>
        /// Unpacks the stock record into the core overload. MeasureUom may be null, which selects
        /// the handling and pick/put branch, but both product units must be present.
        /// </summary>
        public static string GetQuantitySummary(DTDetailedStockOnHand stock)
        {
            return GetQuantitySummary(
                stock.BaseQuantity,
                stock.PickPutProductUom.Id,
                stock.HandlingProductUom.Id,
                stock.MeasureUom?.Id,
                stock.PickPutProductUom.BaseConversion,
                stock.HandlingProductUom.BaseConversion,
                stock.MeasureUom?.BaseFactor,
                stock.PickPutProductUom.Name,
                stock.HandlingProductUom.Name,
                stock.MeasureUom?.Name);
        }

        /// <summary>
        /// Summarises only the unallocated part, so BaseQuantity 30 with 6 allocated is shown as
        /// 24.
        /// </summary>
        public static string GetQuantitySummary(DTAllocatableStock stock)
        {
            return GetQuantitySummary(
                stock.BaseQuantity - stock.AllocatedBaseQuantity,
                stock.PickPutProductUomId,
                stock.HandlingProductUomId,
                stock.MeasureUomId,
                stock.PickPutProductUomBaseConversion,
                stock.HandlingProductUomBaseConversion,
                stock.MeasureUomBaseConversion,
                stock.PickPutProductUomName,
                stock.HandlingProductUomName,
                stock.MeasureUomName);
        }

        /// <summary>
        /// Same summary of the unallocated quantity, for substitutable stock.
        /// </summary>
        public static string GetQuantitySummary(Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock.ISubstitutableStock stock)
        {
            return GetQuantitySummary(
                stock.BaseQuantity - stock.AllocatedBaseQuantity,
                stock.PickPutProductUomId,
                stock.HandlingProductUomId,
                stock.MeasureUomId,
                stock.PickPutProductUomBaseConversion,
                stock.HandlingProductUomBaseConversion,
                stock.MeasureUomBaseConversion,
                stock.PickPutProductUomName,
                stock.HandlingProductUomName,
                stock.MeasureUomName);
        }

        /// <summary>
        /// Uses the measure unit's name when a measure conversion is given, otherwise the pick/put
        /// unit's name. An "s" is added unless the quantity is exactly 1 or the name already ends
        /// in s, so 30 base units at 12 per "Carton" give "2.5 x Cartons". A null chosen name
        /// throws at EndsWith.
        /// </summary>
        public static string GetPickPutQuantitySummary(
            int baseQuantity,
            string measureUomName,
            int? measureUomBaseConversion,
            string pickPutProductUomName,
            int pickPutProductUomBaseConversion)
        {
            decimal pickputQuantity = GetPickPutQuantity(
                baseQuantity,
                measureUomBaseConversion,
                pickPutProductUomBaseConversion);

            string uomName = measureUomBaseConversion.HasValue
                ? measureUomName
                : pickPutProductUomName;

            string uomSuffix = (pickputQuantity != 1 && !uomName.EndsWith("s"))
                ? "s"
                : "";

            return $"{pickputQuantity} x {uomName}{uomSuffix}";
        }

        /// <summary>
        /// Divides by the measure conversion when one is given, otherwise by the pick/put
        /// conversion. Decimal division keeps fractions, so 10 over 3 gives 3.333 repeated to
        /// decimal's full precision.
        /// </summary>
        public static decimal GetPickPutQuantity(
            int baseQuantity,
            int? measureUomBaseConversion,
            int pickPutProductUomBaseConversion)
        {
            if (measureUomBaseConversion.HasValue)
            {
                return (decimal)baseQuantity / measureUomBaseConversion.Value;
            }
            else
            {
                return (decimal)baseQuantity / pickPutProductUomBaseConversion;
            }
        }

        #endregion

        /// <summary>
        /// Searches dockets of one type in the current warehouse two ways at once: by the GS1
        /// fields parsed from the barcode, when any were found, and by the raw barcode text. A
        /// failed parsed search wins first, then a failed raw search, then a raw search that found
        /// dockets. Otherwise the parsed result is returned, even when it is empty too. If either
        /// task faults, WhenAll throws to the caller.
        /// </summary>
        public static async System.Threading.Tasks.Task<IResult<IDocketCollection>> SearchDocketsAsync(IDocketService docketService, string barcode, DocketType docketType,
            System.Threading.CancellationToken cancelToken = default(System.Threading.CancellationToken))
        {
            // SCAN TYPE -- GETAC : [http://symbologies.superpatterns.nl/code128], 7 : [http://symbologies.superpatterns.nl/gs1-128]
            // A BARCODE WITH BOTH GS1128AI ID AND GS1128 BARCODE CAN BE HANDLED HERE
            DTStockSearch parsed = CreateStockSearchFromBarcodeParsing(barcode);
            System.Threading.Tasks.Task<IResult<IDocketCollection>> searchWithParsedParameters =
                parsed != null ?
                    docketService.SearchDocketsAsync(new int[] { Database.Instance.WarehouseId }, docketType, null, null, null, parsed.ProductCode, parsed.Sscc, parsed.Serial, parsed.Batch, parsed.Gtin8, parsed.Gtin13, parsed.Gtin14, null, cancelToken) :
                    null;
            System.Threading.Tasks.Task<IResult<IDocketCollection>> searchWithBarcode = docketService.SearchDocketsAsync(
                new int[] { Database.Instance.WarehouseId },
                docketType, null, null, barcode, null, null, null, null, null, null, null, null, cancelToken);
            // The absent parsed task is filtered out, because Task.WhenAll throws on a null
            // element.
            await System.Threading.Tasks.Task.WhenAll(new[] { searchWithParsedParameters, searchWithBarcode }.Where(t => t != null));

            if (searchWithParsedParameters == null)
            {
                return await searchWithBarcode;
            }
            else
            {
                // Both tasks are already complete here, so these awaits only unwrap the results.
                IResult<IDocketCollection> parsedSearchResult = await searchWithParsedParameters;
                IResult<IDocketCollection> barcodeSearchResult = await searchWithBarcode;

                if (!parsedSearchResult.HasSucceeded)
                {
                    return parsedSearchResult;
                }
                else if (!barcodeSearchResult.HasSucceeded)
                {
                    return barcodeSearchResult;
                }
                else if (barcodeSearchResult.Value.Dockets.Any())
                {
                    return barcodeSearchResult;
                }
                else
                {
                    return parsedSearchResult;
                }
            }
        }

        /// <summary>
        /// Same two-way search and result precedence as SearchDocketsAsync, but for stock. A caller
        /// that already has a parser can pass it in to avoid parsing again. The parsed search sends
        /// the whole DTStockSearch, including any Barcode set for a GTIN of another length, while
        /// the raw search sends only the warehouse and the barcode.
        /// </summary>
        public static async System.Threading.Tasks.Task<IResult<DTStockSearchResult>> SearchStockAsync(IStockService stockService, string barcode, GS1128BarcodeParser parser = null, System.Threading.CancellationToken cancelToken = default(System.Threading.CancellationToken))
        {
            // SCAN TYPE -- GETAC : [http://symbologies.superpatterns.nl/code128], 7 : [http://symbologies.superpatterns.nl/gs1-128]
            // A BARCODE WITH BOTH GS1128AI ID AND GS1128 BARCODE CAN BE HANDLED HERE
            DTStockSearch parsed = CreateStockSearchFromBarcodeParsing(barcode, parser);
            System.Threading.Tasks.Task<IResult<DTStockSearchResult>> searchWithParsedParameters = (parsed != null) ?
                stockService.SearchStockAsync(parsed, cancelToken) :
                null;
            System.Threading.Tasks.Task<IResult<DTStockSearchResult>> searchWithBarcode =
                stockService.SearchStockAsync(new DTStockSearch
                {
                    WarehouseIds = new[] { Database.Instance.WarehouseId },
                    Barcode = barcode
                }, cancelToken);
            await System.Threading.Tasks.Task.WhenAll(new[] { searchWithParsedParameters, searchWithBarcode }.Where(t => t != null));

            if (searchWithParsedParameters == null)
            {
                return await searchWithBarcode;
            }
            else
            {
                IResult<DTStockSearchResult> parsedSearchResult = await searchWithParsedParameters;
                IResult<DTStockSearchResult> barcodeSearchResult = await searchWithBarcode;

                if (!parsedSearchResult.HasSucceeded)
                {
                    return parsedSearchResult;
                }
                else if (!barcodeSearchResult.HasSucceeded)
                {
                    return barcodeSearchResult;
                }
                else if (barcodeSearchResult.Value.Stock.Any())
                {
                    return barcodeSearchResult;
                }
                else
                {
                    return parsedSearchResult;
                }
            }
        }

        /// <summary>
        /// Turns parsed GS1 elements into search criteria for the current warehouse, and returns
        /// null when the barcode yielded none. A barcode carrying a 14-digit GTIN and a batch sets
        /// Gtin14 and Batch. A serial or batch made only of whitespace is ignored.
        /// </summary>
        private static DTStockSearch CreateStockSearchFromBarcodeParsing(string barcode, GS1128BarcodeParser parser = null)
        {
            if (parser == null)
            {
                parser = new GS1128BarcodeParser(barcode);
            }

            DTStockSearch parameters = new DTStockSearch();
            parameters.WarehouseIds = new[] { Database.Instance.WarehouseId };
            bool hasParameter = false;
            
            if (parser.HasSSCC)
            {
                parameters.Sscc = parser.SSCC;
                hasParameter = true;
            }

            if (parser.HasGTIN)
            {
                // The GTIN's length picks the field: 8, 13 and 14 digits each have their own
                // field, and any other length is searched as a plain barcode.
                switch (parser.GTIN.Length)
                {
                    case 8:
                        parameters.Gtin8 = parser.GTIN;
                        break;
                    case 13:
                        parameters.Gtin13 = parser.GTIN;
                        break;
                    case 14:
                        parameters.Gtin14 = parser.GTIN;
                        break;
                    default:
                        parameters.Barcode = parser.GTIN;
                        break;
                }

                hasParameter = true;
            }

            if (parser.HasProductCode)
            {
                parameters.ProductCode = parser.ProductCode;
                hasParameter = true;
            }

            if (!string.IsNullOrWhiteSpace(parser.SerialNumber))
            {
                parameters.Serial = parser.SerialNumber;
                hasParameter = true;
            }

            if (!string.IsNullOrWhiteSpace(parser.BatchNumber))
            {
                parameters.Batch = parser.BatchNumber;
                hasParameter = true;
            }

            if (!hasParameter)
            {
                return null;
            }
            else
            {
                return parameters;
            }
        }

        /// <summary>
        /// Shows a spinner the user cannot cancel. It shows straight away, so it must be called on
        /// the UI thread. The caller owns the returned dialog and releases it with
        /// DismissProgressDialog.
        /// </summary>
        public static ProgressDialog ShowProgressDialog(Activity activity, string message)
        {
            ProgressDialog float_rotation_progress = new ProgressDialog(activity);
            float_rotation_progress.SetMessage(message);
            float_rotation_progress.Indeterminate = true;
            float_rotation_progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            float_rotation_progress.SetCancelable(false);
            float_rotation_progress.Show();
            return float_rotation_progress;
        }

        /// <summary>
        /// Dismisses and disposes the dialog, then clears the caller's variable through ref, so a
        /// second call finds null and does nothing.
        /// </summary>
        public static void DismissProgressDialog(ref ProgressDialog progressDialog)
        {
            if (progressDialog != null)
            {
                progressDialog.Dismiss();
                progressDialog.Dispose();
                progressDialog = null;
            }
        }

        /// <summary>
        /// Shows the icon when either flag is set, with a tooltip naming which is quarantined. With
        /// neither flag the icon is hidden and the tooltip is set to an empty string.
        /// </summary>
        public static void UpdateQuarantinedIcon(ImageView iconView, bool stockQuarantined, bool locationQuarantined)
        {
            iconView.Visibility = (stockQuarantined || locationQuarantined) ? ViewStates.Visible : ViewStates.Gone;
            string tooltip = string.Empty;
            if (stockQuarantined && locationQuarantined)
            {
                tooltip = "Location and Stock Quarantined";
            }
            else if (stockQuarantined)
            {
                tooltip = "Stock Quarantined";
            }
            else if (locationQuarantined)
            {
                tooltip = "Location Quarantined";
            }

            TooltipCompat.SetTooltipText(iconView, tooltip);
        }
        #endregion
    }
}
