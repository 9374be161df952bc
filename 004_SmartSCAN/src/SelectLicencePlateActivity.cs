/*
 * An Android screen that lets the user pick one licence plate entry, either from the substitute
 * job details or from the stock list held by the shared Database singleton. The user picks by
 * tapping a list row or by scanning a barcode, using either a built-in hardware scanner or the
 * ZXing camera scanner. CreateIntent packs the docket numbers, the mode flag and an optional SSCC
 * as extras. OnCreate reads them back, builds the one adapter that fits the mode and fills the
 * header from the first list entry. A scan or tap stores the chosen entry on the Database, logs it
 * through RestServiceFunctions, returns Ok and finishes, while Back returns Canceled. The hardware
 * scanner callback is registered in OnResume and removed in OnPause, with _wasEnabled carrying the
 * scanner's on/off state across pauses and re-creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using VELVATRO.DTO.SmartSCAN.WMS;

namespace SmartSCAN
{
    [Activity(Label = "SelectLicencePlateActivity", Theme = "@style/ActivityTheme")]
    public class SelectLicencePlateActivity : Activity
    {
        #region Private Variables
        private ListView _listView;
        private Button _scanButton;
        private TextView _locationText;
        private TextView _productCodeText;
        private TextView _productDescriptionText;
        private TextView _header;
        private ImageView _responseImage;
        private TextView _responseText;
        private View _separatorTop;

        /// <summary>
        /// OnCreate creates only one of these two adapters, so whichever is non-null tells the
        /// handlers below which mode is active; the job detail adapter is checked first.
        /// </summary>
        private StockSelectLicencePlateAdapter _stockListAdapter;
        private JobDetailSelectLicensePlateAdapter _jobDetailListAdapter;
        private Database _database;
        /// <summary>
        /// OnCreate overwrites this with the intent extra, which is null when the caller passed no
        /// SSCC.
        /// </summary>
        private string _scannedSSCC = "";
        private bool _usedForPutSelect;
        private string[] _docketNumbers;
        /// <summary>
        /// Whether the built-in scanner should be switched on again in OnResume; it is saved to the
        /// bundle so it survives re-creation.
        /// </summary>
        private bool _wasEnabled;
        #endregion

        #region Public Interface
        /// <summary>
        /// The extra keys written here must match the ones OnCreate reads; usedForPutSelect true
        /// selects job detail mode, false selects stock mode.
        /// </summary>
        public static Intent CreateIntent(Context packageContext, IEnumerable<string> docketNumbers, bool usedForPutSelect = false, string scannedSscc = null)
        {
            var result = new Intent(packageContext, typeof(SelectLicencePlateActivity))
                .PutExtra("_docketNumbers", docketNumbers.ToArray())
                .PutExtra("_usedForPutSelect", usedForPutSelect)
                .PutExtra("_scannedSSCC", scannedSscc);

            return result;
        }
        #endregion

        #region Override Functions
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before any FindViewById call below, or the lookups find
            // nothing.
            SetContentView(Resource.Layout.activity_select_licence_plate);

            DebugLogWriter.Instance.WriteLog("SelectLicensePlateActivity.OnCreate");
            _database = Database.Instance;

            _listView = FindViewById<ListView>(Resource.Id.list_select_licence_plate);
            _scanButton = FindViewById<Button>(Resource.Id.button_select_licence_plate_scan);
            _locationText = FindViewById<TextView>(Resource.Id.data_location);
            _productCodeText = FindViewById<TextView>(Resource.Id.data_product_code);
            _productDescriptionText = FindViewById<TextView>(Resource.Id.data_product_description);
            _header = FindViewById<TextView>(Resource.Id.select_licence_plate_header);

            _responseImage = FindViewById<ImageView>(Resource.Id.store_select_response_image);
            _responseText = FindViewById<TextView>(Resource.Id.store_select_response_text);
            _separatorTop = FindViewById<View>(Resource.Id.select_licence_plate_separator_top);
            // The response area starts hidden, which also anchors the top separator below the
            // product description.
            HideResponse();

            _listView.ItemClick += OnListItemClick;
            _listView.FastScrollEnabled = true;

            // Runs after _scanButton is found, because it hides the button or attaches its touch
            // handler.
            InitialiseScanner(savedInstanceState);

            _usedForPutSelect = Intent.GetBooleanExtra("_usedForPutSelect", false);
            _scannedSSCC = Intent.GetStringExtra("_scannedSSCC");
            _docketNumbers = Intent.GetStringArrayExtra("_docketNumbers");
            DebugLogWriter.Instance.WriteLog("SelectLicensePlateActivity.OnCreate");

            // Job detail mode lists Database.SubstituteJobDetails, and stock mode lists
            // Database.StockList.
            if (_usedForPutSelect)
            {
                // With an SSCC, the location row is relabelled to show the SSCC instead of a
                // location.
                if (!String.IsNullOrWhiteSpace(_scannedSSCC))
                {
                    FindViewById<TextView>(Resource.Id.label_location).Text = "SSCC: ";
                    _locationText.Text = _scannedSSCC;
                    HelperFunctions.SetTextColor(_locationText, Resource.Color.ibmmediumgrayblue);
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.label_location).Visibility = ViewStates.Gone;
                    _locationText.Visibility = ViewStates.Gone;
                }

                _jobDetailListAdapter = new JobDetailSelectLicensePlateAdapter(this, _database.SubstituteJobDetails);
                _listView.Adapter = _jobDetailListAdapter;

                // SubstituteJobDetails must hold at least one entry, because First() throws on an
                // empty sequence.
                var item = _database.SubstituteJobDetails.First();

                _productCodeText.Text = String.Format("({0})", item.pCode);
                _productDescriptionText.Text = item.pDesc;

                // The first entry's location is shown only when no SSCC took over the location
                // row.
                if (String.IsNullOrWhiteSpace(_scannedSSCC))
                {
                    _locationText.Text = item.location;
                }
            }
            else
            {
                _stockListAdapter = new StockSelectLicencePlateAdapter(this, _database.StockList);
                _listView.Adapter = _stockListAdapter;

                // StockList must be non-empty for the same reason; its first entry supplies bin,
                // product code and description.
                var item = _database.StockList.First();

                _locationText.Text = item.StorageBin.FullName;
                _productCodeText.Text = String.Format("({0})", item.Product.Code);
                _productDescriptionText.Text = item.Product.Description;
            }
        }


        /// <summary>
        /// Does nothing when scanning is not allowed. With a built-in scanner, it hides the
        /// scanner-source view and the Scan button. Otherwise, it wires the button to the ZXing
        /// camera scanner.
        /// </summary>
        private void InitialiseScanner(Bundle savedInstanceState)
        {
            if (!HelperFunctions.IsScanningAllowed)
            {
                return;
            }

            if (HelperFunctions.HasBuiltinScanner)
            {
                // set up controls to use the native scanner

                // Assume this activity was launched using Honeywell or Symbol API
                FindViewById<Android.Views.View>(Resource.Id.ScannerSource).Visibility = Android.Views.ViewStates.Gone;

                // No need for 'Scan' button when using the built-in scanner
                _scanButton.Visibility = ViewStates.Gone;

                // A null bundle means a fresh start, so the hardware scanner is switched on in the
                // first OnResume. On re-creation the state saved by the previous instance is used.
                if (savedInstanceState == null)
                {
                    _wasEnabled = true;
                }
                else
                {
                    _wasEnabled = savedInstanceState.GetBoolean("_wasEnabled", false);
                }
            }
            else
            {
                // set up controls to use the ZXing scanner
                _scanButton.Touch += OnScanButtonTouch;
            }
        }

        /// <summary>
        /// Saves _wasEnabled so that InitialiseScanner can restore it from the bundle when the
        /// activity is re-created.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("_wasEnabled", _wasEnabled);
        }

        /// <summary>
        /// Disposes whichever adapter OnCreate built and drops the Database reference.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            _database = null;

            if (_stockListAdapter != null)
            {
                _stockListAdapter.Dispose();
                _stockListAdapter = null;
            }

            if (_jobDetailListAdapter != null)
            {
                _jobDetailListAdapter.Dispose();
                _jobDetailListAdapter = null;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The network change callback is always registered here. The barcode callback and scanner
        /// enabling happen only for an allowed built-in scanner, and the scanner is switched on
        /// only if _wasEnabled is true.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // register the OnConnectionChange event
            NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);

            #region Scanner Handling
            if (!HelperFunctions.IsScanningAllowed || !HelperFunctions.HasBuiltinScanner)
            {
                return;
            }

            // register the BarcodeDataReceived event and enable the scanner
            HelperFunctions.RegisterSuccessfulScan(ProcessScannedBarcode);

            var msg = String.Format("OnResume: Activity:{0} - WasEnabled:{1}", "SelectLicencePlateActivity", _wasEnabled);
            DebugLogWriter.Instance.WriteEnableScannerLog(msg);

            if (_wasEnabled)
            {
                HelperFunctions.EnableScannerAsync("SelectLicencePlateActivity.OnResume", null, null);
            }

            #endregion

        }


        /// <summary>
        /// Unregisters the network callback. For a built-in scanner, it records the scanner's
        /// current state before disabling it, so the next OnResume can restore that state.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            // unregister the OnConnectionChange event
            NetworkStateReceiver.Instance.UnregisterConnectionChange();

            #region Scanner Handling
            if (!HelperFunctions.IsScanningAllowed || !HelperFunctions.HasBuiltinScanner) return;

            // Unregister the BarcodeDataReceived event and disable the scanner
            _wasEnabled = HelperFunctions.IsHardwareScannerEnabled();

            var msg = String.Format("OnPause: Activity:{0} - WasEnabled:{1}", "SelectLicencePlateActivity", _wasEnabled);
            DebugLogWriter.Instance.WriteEnableScannerLog(msg);

            HelperFunctions.UnregisterSuccessfulScan();
            HelperFunctions.DisableScannerAsync("PickDocketActivity.OnPause");
            #endregion

        }

        /// <summary>
        /// Shows a long toast naming the new network state.
        /// </summary>
        public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
        {
            Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
        }

        /// <summary>
        /// Returns Canceled to the caller, so no selection is taken, and plays the right-slide exit
        /// animation.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();

            SetResult(Result.Canceled);
            Finish();
            OverridePendingTransition(Resource.Anim.right_slide_in, Resource.Anim.right_slide_out);
        }

        /// <summary>
        /// Press-down only highlights the button; lifting the finger starts the camera scan. Other
        /// touch actions are ignored.
        /// </summary>
        private void OnScanButtonTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                _scanButton.Pressed = true;
            }
            if (e.Event.Action == MotionEventActions.Up)
            {
                RunZXingScanner();
            }
        }


        /// <summary>
        /// Awaits the ZXing camera scan. A null result, such as a cancelled scan, does nothing; a
        /// decoded result plays the default notification tone and then goes through the same
        /// processing as a hardware scan.
        /// </summary>
        private async void RunZXingScanner()
        {
            var scanner = new ZXing.Mobile.MobileBarcodeScanner();
            ZXing.Mobile.MobileBarcodeScanningOptions opts = new ZXing.Mobile.MobileBarcodeScanningOptions();
            ZXing.Result rslt = await scanner.Scan(opts);

            if (rslt != null)
            {
                // get the barcode and pass to the page to process
                var barcode = rslt.Text;

                // play notification sound to notify user we succeeded
                var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                var ring = RingtoneManager.GetRingtone(Android.App.Application.Context, uri);
                ring.Play();


                ProcessScannedBarcode(barcode);
            }
        }

        /// <summary>
        /// Shared by the hardware scanner callback and the ZXing path, so every UI change here is
        /// posted with RunOnUiThread. A barcode that matches no entry shows an error and leaves the
        /// screen open; a match stores the entry on the Database and closes with Ok.
        /// </summary>
        private void ProcessScannedBarcode(string barcode)
        {
            DebugLogWriter.Instance.WriteLog(string.Format("SelectLicensePlateActivity.ParseScannedBarcode - [{0}]", barcode));

            RunOnUiThread(() => HideResponse());

            if (_jobDetailListAdapter != null)
            {
                // make sure barcode exists in list
                var selectedJobDetail = _jobDetailListAdapter.ItemByLicensePlate(barcode);
                // For example, scanning ABC with no matching licence plate shows "Scanned barcode
                // [ABC] not found in list" and returns without changing the selection.
                if (selectedJobDetail == null)
                {
                    var desc = string.Format("Scanned barcode [{0}] not found in list", barcode);
                    RunOnUiThread(() => ShowResponseError(desc));
                    return;
                }

                _database.SelectedJobDetail = selectedJobDetail;

                var restService = new RestServiceFunctions();
                // Docket numbers are joined with ", ", so ["D1", "D2"] logs as "Dkt#:D1, D2". The
                // second argument is true on this scan path and false on the list-tap path.
                restService.LogInformation($"Select Licence Plate - Dkt#:{string.Join(", ", _docketNumbers)} - Job Detail LicensePlate:[" + selectedJobDetail.licensePlate + "] Scanned", true);

                // The job detail result hands the SSCC received at start-up back to the caller.
                var resultIntent = new Intent();
                resultIntent.PutExtra("SSCC", _scannedSSCC);

                SetResult(Result.Ok, resultIntent);
                Finish();
                OverridePendingTransition(Resource.Anim.right_slide_in, Resource.Anim.right_slide_out);
            }
            else if (_stockListAdapter != null)
            {
                // make sure barcode exists in list
                var stock = _stockListAdapter.ItemByLicensePlate(barcode);
                if (stock == null)
                {
                    var desc = String.Format("Scanned barcode [{0}] not found in list", barcode);
                    RunOnUiThread(() => ShowResponseError(desc));
                    return;
                }

                _database.SelectedStock = stock;

                var restService = new RestServiceFunctions();
                restService.LogInformation($"Select Licence Plate - Dkt#:{string.Join(", ", _docketNumbers)} - Bin Quant LicencePlate:[" + stock.LicensePlate.Number + "] Scanned", true);

                // Stock mode returns Ok with no extras; the caller reads the choice from
                // Database.SelectedStock.
                SetResult(Result.Ok);
                Finish();
                OverridePendingTransition(Resource.Anim.right_slide_in, Resource.Anim.right_slide_out);
            }
            else
            {
                // Reached only when neither adapter exists.
                RunOnUiThread(() => ShowResponseError("No Items in list to select from"));
            }
        }

        /// <summary>
        /// Re-enables scanning after an error: the hardware scanner is switched on, or the Scan
        /// button is enabled for camera scanning. ShowResponseError calls it with null arguments,
        /// which it does not read.
        /// </summary>
        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            // enable the scanner. Involves turning on the decode action. This has an immediate effect.
            if (!HelperFunctions.IsScanningAllowed) return;

            if (HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.EnableScannerAsync("SelectLicencePlateActivity.OkDialogButtonClick", null, null);
            }
            else
            {
                _scanButton.Enabled = true;
            }
        }

        /// <summary>
        /// When item in list has been clicked, populate the TextViews with
        /// the correct responses for the items and update the database so the change is permenant
        /// </summary>
        private void OnListItemClick(Object sender, AdapterView.ItemClickEventArgs e)
        {
            var restService = new RestServiceFunctions();

            // Tapping a row has the same effect as scanning that row's plate: the entry is stored,
            // logged, and the activity closes with Ok.
            if (_jobDetailListAdapter != null)
            {
                _database.SelectedJobDetail = _jobDetailListAdapter[e.Position];
                restService.LogInformation($"Select Licence Plate - Dkt#:{string.Join(", ", _docketNumbers)} - Job Detail LicencePlate:[" + _database.SelectedJobDetail.licensePlate + "] Selected", false);

                var resultIntent = new Intent();
                resultIntent.PutExtra("SSCC", _scannedSSCC);
                SetResult(Result.Ok, resultIntent);

                Finish();
                OverridePendingTransition(Resource.Anim.right_slide_in, Resource.Anim.right_slide_out);
            }
            else if (_stockListAdapter != null)
            {
                // e.Position indexes the adapter directly, so the tapped row is the stored entry.
                _database.SelectedStock = _stockListAdapter[e.Position];
                restService.LogInformation($"Select Licence Plate - Dkt#:{string.Join(", ", _docketNumbers)} Bin Quant LicencePlate:[" + _database.SelectedStock.LicensePlate.Number + "] Selected", false);

                SetResult(Result.Ok);
                Finish();
                OverridePendingTransition(Resource.Anim.right_slide_in, Resource.Anim.right_slide_out);
            }
        }


        /// <summary>
        /// Plays the exclam sound and shows the text in orange-red with a warning icon. It moves
        /// the top separator below the response text so the message is not overlapped, then
        /// re-enables scanning.
        /// </summary>
        private void ShowResponseError(string errorText)
        {
            PlaySound.PlayNotification(this, Resource.Raw.exclam, false);

            _responseText.Visibility = ViewStates.Visible;
            _responseText.Text = errorText;
            _responseImage.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.warning);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.ibmorangered);
            ((RelativeLayout.LayoutParams)_separatorTop.LayoutParameters).AddRule(LayoutRules.Below, Resource.Id.store_select_response_text);

            OkDialogButtonClick(null, null);
        }


        /// <summary>
        /// Undoes ShowResponseError's layout: it hides and clears the message and anchors the
        /// separator back below the product description.
        /// </summary>
        private void HideResponse()
        {
            _responseText.Visibility = ViewStates.Gone;
            _responseImage.Visibility = ViewStates.Gone;
            _responseText.Text = "";
            ((RelativeLayout.LayoutParams)_separatorTop.LayoutParameters).AddRule(LayoutRules.Below, Resource.Id.data_product_description);
        }

        #endregion
    }
}
