/*
 * Scans freight labels against the runsheet held in Database.Instance.CurrentLoad, either loading
 * items in or taking them off. The base class receives QueryBarcodeAsync at startup. That method
 * builds a scan request from the load and the selected action, awaits the REST call off the UI
 * thread, then passes the result to HandleRunsheetScanResponse on the UI thread. The handler shows
 * the consignment details with a success or error message, may switch the load to the runsheet the
 * server returned, and may offer temperature recording. The hosting parent screen's missing-items
 * timer is stopped when a scan starts and may be restarted once the response is handled.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using System;
using System.Net.Http;
using System.Threading.Tasks;
namespace SmartSCAN
{
    [Activity(Label = "RunsheetScanItemActivity", Theme = "@style/ActivityTheme")]
    public class RunsheetScanItemActivity : ScanEntryActivityBase
    {
        private ImageButton _clearButton;
        private RadioButton _load;
        private RadioButton _remove;

        private RelativeLayout _cnLayout;
        private TextView _cnField;
        private TextView _cnLabel;
        private TextView _itemField;
        private TextView _itemLabel;
        private TextView _cnToLabel;
        private TextView _receiverName;
        private TextView _receiverAddress;

        private TextView _responseText;
        private ImageView _responseImage;

        private Button _tempButton;

        /// <summary>
        /// Null when this screen is not hosted by a RunsheetScanActivity, because of the 'as' cast;
        /// every use goes through '?.', so the timer, tab and runsheet-number updates are then
        /// skipped.
        /// </summary>
        private RunsheetScanActivity _parent;
        /// <summary>
        /// Set only by ShowConsignmentDetails and read only by OnTempButtonClick. The temperature
        /// button is shown only after a consignment has been displayed, so this is filled whenever
        /// that button can be clicked.
        /// </summary>
        private DTOConsignment _lastScannedCn;
        /// <summary>
        /// Until either radio button is clicked this holds ScanAction's zero value, and that value
        /// is what gets sent with the first scan.
        /// </summary>
        private ScanAction _action;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.runsheetscanitemactivity);

            _parent = Parent as RunsheetScanActivity;

            CreateControlObjects();

            // Hands QueryBarcodeAsync to the base class, so that method is what runs for each
            // barcode entered.
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);

            // Starts with an empty response area and a hidden consignment panel, the same state
            // each new scan begins from.
            HideResponse();
            ResetConsignmentDetails();
        }


        private void CreateControlObjects()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            _clearButton.Click += (a, d) => _barcodeEntry.Text = "";

            _load = FindViewById<RadioButton>(Resource.Id.loadRadio);
            _load.Click += Load_Click;

            _remove = FindViewById<RadioButton>(Resource.Id.removeRadio);
            _remove.Click += Remove_Click;

            _cnLayout = FindViewById<RelativeLayout>(Resource.Id.cnDetailsLayout);
            _cnField = FindViewById<TextView>(Resource.Id.linkCNTField);
            _cnLabel = FindViewById<TextView>(Resource.Id.linkCNTLabel);
            _itemField = FindViewById<TextView>(Resource.Id.tv_item);
            _itemLabel = FindViewById<TextView>(Resource.Id.tv_itemLabel);

            _cnToLabel = FindViewById<TextView>(Resource.Id.toLabel);
            _receiverName = FindViewById<TextView>(Resource.Id.tv_itemToAccount);
            _receiverAddress = FindViewById<TextView>(Resource.Id.tv_itemToAddress);

            _responseImage = FindViewById<ImageView>(Resource.Id.response_imageview);
            _responseText = FindViewById<TextView>(Resource.Id.response_keyword_textview);

            _load.Visibility = Android.Views.ViewStates.Visible;
            // In local-validate-only mode only loading is offered. Invisible rather than Gone
            // keeps the radio's space in the layout.
            _remove.Visibility = (Database.Instance.LocalValidateOnlyMode) ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;

            _tempButton = FindViewById<Button>(Resource.Id.tempButton);
            _tempButton.Click += OnTempButtonClick;
            // Stays hidden until a successful scan returns a consignment with a product group
            // name.
            _tempButton.Visibility = Android.Views.ViewStates.Gone;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestoryAbstract();
            // Clears the shared load when this screen is destroyed, so the runsheet chosen for it
            // does not stay selected afterwards.
            Database.Instance.CurrentLoad = null;
        }

        private void ResetConsignmentDetails()
        {
            _cnField.Text = "";
            _itemField.Text = "";
            _receiverName.Text = "";
            _receiverAddress.Text = "";

            _cnLayout.Visibility = Android.Views.ViewStates.Invisible;
            // Hiding the temperature button here stops it from opening temperature entry for the
            // previous consignment while a new scan is in progress.
            _tempButton.Visibility = Android.Views.ViewStates.Gone;
        }

        public void HideResponse()
        {
            _responseText.Text = "";
            _responseImage.Visibility = Android.Views.ViewStates.Invisible;
            _responseText.Visibility = Android.Views.ViewStates.Invisible;
        }

        /// <summary>
        /// Plays the error sound and shows the invalid-item image with red text. The text is
        /// anchored below the consignment panel when that panel is visible, otherwise below the
        /// items row.
        /// </summary>
        private void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.errorsound, false);

            _responseImage.Visibility = Android.Views.ViewStates.Visible;
            _responseText.Visibility = Android.Views.ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.invaliditem);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.material_red_500);
            if (_cnLayout.Visibility == Android.Views.ViewStates.Invisible)
            {
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, Resource.Id.itemvalidation_itemsrow_linearlayout);
            }
            else
            {
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        /// <summary>
        /// Mirrors ShowResponseError but plays the beep and uses the valid-item image and teal
        /// text, with the same placement rule.
        /// </summary>
        private void ShowScanSucess(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beep, false);

            _responseImage.Visibility = Android.Views.ViewStates.Visible;
            _responseText.Visibility = Android.Views.ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.validitem);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.teal);
            if (_cnLayout.Visibility == Android.Views.ViewStates.Invisible)
            {
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, Resource.Id.itemvalidation_itemsrow_linearlayout);
            }
            else
            {
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        private void Remove_Click(object sender, System.EventArgs e)
        {
            _action = ScanAction.LoadOff;
        }

        private void Load_Click(object sender, System.EventArgs e)
        {
            _action = ScanAction.LoadIn;
        }

        private async Task QueryBarcodeAsync()
        {
            RestServiceFunctions rest;
            DTORunsheetItemScanResponse response;
            DTORunsheetItemScan scan;
            // The barcode is read before anything else runs, because the entry is cleared once the
            // response or exception is handled.
            var barcode = _barcodeEntry.Text;

            DebugLogWriter.Instance.WriteLog($"RunsheetScanItemActivity.QueryBarcode - [{barcode}] | Action:{_action.ToString()}");

            try
            {
                // Stop the missing item timer when scan received
                _parent?.StopMissingItemsTimer();

                _parent?.ShowScanningTab();

                HideResponse();
                HideSoftInput();
                // The scanner is disabled while the request is outstanding, and the finally block
                // re-enables it whether the call succeeds or throws.
                DisableScanner();
                ShowSearchingDialog();

                HideResponse();
                ResetConsignmentDetails();

                rest = new RestServiceFunctions();
                scan = new DTORunsheetItemScan { action = _action };
                scan.freightLP = barcode;
                // If no load is set this throws a NullReferenceException, which the catch below
                // reports through the exception handler like a failed request.
                DTOManifest load = Database.Instance.CurrentLoad;
                scan.fleetCode = load.fleetCode;
                scan.fleetId = load.fleetId;
                scan.runsheetId = load.id;
                scan.runsheetNo = load.number;

                // ASYNC CALL to rest service and wait for response
                response = await rest.RunsheetItemScanAsync(scan).ConfigureAwait(false);
                // ConfigureAwait(false) lets the continuation run off the UI thread, so all view
                // updates are marshalled back with RunOnUiThread.
                RunOnUiThread(() =>
                {
                    HandleRunsheetScanResponse(rest, barcode, response, scan.action);
                });
            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the request are shown on the UI thread too.
                RunOnUiThread(() => HandleQueryConsignmentException(ex, barcode));
            }
            finally
            {
                EnableScanner();
            }
        }


        private void OkDialogButtonClick(object sender, Android.Content.DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Plays the error sound, dismisses the searching dialog and lets the shared helper report
        /// the error with a dialog whose OK button re-enables the scanner. If that reporting itself
        /// fails, the failure is written to the local log before being sent to the server.
        /// </summary>
        private void HandleQueryConsignmentException(Exception ex, string barcode)
        {
            try
            {
                PlaySound.PlayNotification(this, Resource.Raw.errorsound, false);
                string source = $"RunsheetScanItemActivity.QueryBarcode [{barcode}]";

                DismissSearchDialog();
                HelperFunctions.HandleQueryException(ex, source, OkDialogButtonClick, this);
                _barcodeEntry.Text = "";
            }
            catch (Exception exx)
            {
                var methodDesc = "RunsheetScanItemActivity.HandleQueryConsignmentException";
                var err = RestServiceFunctions.CreateAppException(exx, methodDesc, true);
                // Log to file first
                DebugLogWriter.Instance.WriteExceptionLog(methodDesc, exx);
                RestServiceFunctions.SendApplicationExceptionLogAsync(err);
            }
            finally
            {
                EnableScanner();
            }
        }


        /// <summary>
        /// Checks run in a fixed order: no response, then an LPN not linked to a consignment, then
        /// no consignment, then the normal path. The normal path shows the consignment, then either
        /// the server's errMsg or the success message. For example, a response carrying a
        /// consignment and errMsg "X" shows the consignment details together with a red "X".
        /// </summary>
        private void HandleRunsheetScanResponse(RestServiceFunctions rest, string barcode, DTORunsheetItemScanResponse response, ScanAction action)
        {
            // The entry is cleared before any branch runs, so the next scan starts empty whatever
            // the outcome.
            this._barcodeEntry.Text = "";

            DismissSearchDialog();
            if (response == null)
            {
                var msg = $"Runsheet Item Scan Error:{barcode} - RESEPOSNE IS NULL";
                DebugLogWriter.Instance.WriteLog(msg);
                string source = "";
                string errMsg = "";
                // The helper fills source and errMsg through the ref parameters, and errMsg
                // becomes the message shown.
                HelperFunctions.HandleNullRestResponse(rest, ref source, ref errMsg);
                ShowResponseError(errMsg);
            }
            else if (response.linkToCons)
            {
                ShowResponseError("LPN Scanned but not linked to a consignment. Please scan or enter the consignment number");
            }
            else if (response.consignment==null)
            {
                ShowResponseError("Consignment cannot be found");
            }
            else
            {
                if (response.consignment != null)
                {
                    ShowConsignmentDetails(response, barcode);
                }

                if (!String.IsNullOrWhiteSpace(response.errMsg))
                {
                    DebugLogWriter.Instance.WriteLog($"RunsheetScanItemActivity - Barcode:{barcode} - errMsg:{ response.errMsg}");
                    ShowResponseError(response.errMsg);
                }
                else
                {
                    Database db = Database.Instance;
                    // The server may place the item on a different runsheet. For example, if the
                    // current load id is 10 and the response says 12, the load takes id 12 and its
                    // number, and the parent's displayed runsheet number is updated.
                    if (db.CurrentLoad.id != response.runsheetId)
                    {
                        db.CurrentLoad.id = response.runsheetId;
                        db.CurrentLoad.number = response.runsheetNo;
                        _parent?.UpdateCurrentRunsheetNumber(db.CurrentLoad.number);
                    }

                    ShowScanSucess(response.SuccessMsg);
                    // Temperature recording is offered only when the consignment names a freight
                    // product group.
                    if (!String.IsNullOrEmpty(response.consignment?.DetailLineFreightProductGroupName))
                    {
                        _tempButton.Visibility = Android.Views.ViewStates.Visible;
                    }
                }
            }

            // start the missing item timer if required
            if (Database.Instance.LoginResponse.LoadViaMissingItems && _tempButton.Visibility != Android.Views.ViewStates.Visible)
            {
                // Restarted only when the login enables loading via missing items and the
                // temperature button is hidden, so the timer stays stopped while a temperature is
                // waiting to be recorded.
                _parent?.StartMissingItemsTimer();
            }
        }

        private void ShowConsignmentDetails(DTORunsheetItemScanResponse response, string scannedBarcode)
        {
            _cnLayout.Visibility = Android.Views.ViewStates.Visible;
            _cnField.Text = response.consignment.number;

            _receiverName.Text = response.consignment.receiverName;
            _receiverAddress.Text = response.consignment.receiverAddressShort;


            // For a licence-plate scan the scanned barcode itself is shown. Otherwise the
            // consignment's item number is shown, with 0 or less displayed as "N/A" (itemNumber 3
            // shows "3", 0 shows "N/A").
            if (response.IsLpn)
            {
                _itemLabel.Text = "LP:";
                _itemField.Text = scannedBarcode;
            }
            else
            {
                _itemLabel.Text = "Item#:";
                _itemField.Text = response.consignment.itemNumber <= 0 ? "N/A" : response.consignment.itemNumber.ToString();
            }

            // Remembered so the temperature button can pass this consignment's ids to the
            // temperature screen.
            _lastScannedCn = response.consignment;
        }

        /// <summary>
        /// Opens RecordTemperatureActivity for the last scanned consignment through the parent with
        /// request code 13, so the result goes back to the parent. Detail and package ids are added
        /// only when they have values. Any failure is logged both to the server and to the local
        /// file.
        /// </summary>
        private void OnTempButtonClick(object sender, EventArgs e)
        {
            try
            {
                var intent = new Android.Content.Intent(Android.App.Application.Context, typeof(RecordTemperatureActivity));

                intent.PutExtra("ConsignmentID", _lastScannedCn.id);
                intent.PutExtra("SaveOnDone", true);
                // The enum is passed as an int under "TakenAt", so the receiving screen must read
                // it back as an int.
                int takenFrom = (int)TemperatureFrom.Received;
                intent.PutExtra("TakenAt", (int)takenFrom);

                if (_lastScannedCn.ConsignmentDetailID.HasValue)
                {
                    intent.PutExtra("ConsignmentDetailID", _lastScannedCn.ConsignmentDetailID.Value);
                }

                if (_lastScannedCn.BarcodedPackageID.HasValue)
                {
                    intent.PutExtra("BarcodedPackageID", _lastScannedCn.BarcodedPackageID.Value);
                }

                _parent?.StartActivityForResult(intent, 13);
            }
            catch (Exception ex)
            {
                var methodDesc = "RunsheetScanIteActivity.OnTempButtonClick";
                RestServiceFunctions rest = new RestServiceFunctions();
                rest.LogError(ex, methodDesc);
                DebugLogWriter.Instance.WriteExceptionLog(methodDesc, ex);
            }
        }
    }
}
