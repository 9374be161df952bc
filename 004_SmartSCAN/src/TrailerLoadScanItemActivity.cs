/*
 * Handles one freight scan at a time while a departing trailer is being loaded, running as a child
 * of TrailerLoadScanActivity. A scanned or typed barcode goes to QueryBarcodeAsync, which pauses
 * the parent's missing-items timer, shows the searching dialog and sends the scan with the chosen
 * loading type for Database.Instance.CurrentTrailerLoad. HandleDepartingResponse then shows
 * consignment details and a success or error line. When the server asks for tranship approval, a
 * Destination Warning dialog lets the user resend the same barcode with approval granted. After a
 * successful scan of freight that has a product group name, a button opens
 * RecordTemperatureActivity for that consignment.
 */
using System;

using Android.App;
using Android.Util;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using Android.Views;
using Android.OS;
using Android.Content;
using Android.Widget;

namespace SmartSCAN
{
    [Activity(
        Theme = "@style/ActivityTheme", 
        Label = "TrailerLoadScanItemActivity")]
    public class TrailerLoadScanItemActivity : ScanEntryActivityBase
    {
        private RadioGroup _radioGroup;
        private RelativeLayout _cnLayout;
        private TextView _cnField;
        private TextView _itemField;
        private TextView _itemLabel;
        private TextView _senderNameField;
        private TextView _senderAddressField;
        private TextView _cnToLabel;
        private TextView _receiverNameField;
        private TextView _receiverAddressField;
        private TextView _responseText;
        private ImageView _responseImage;
        private Button _tempButton;
        
        /// <summary>
        /// Null when the activity is not hosted by a TrailerLoadScanActivity. Every use goes
        /// through ?., so the timer, tab and temperature calls are skipped in that case.
        /// </summary>
        private TrailerLoadScanActivity _parent;
        /// <summary>
        /// Set by DisplayConsignmentDetails. The temperature button reads its ids and is shown only
        /// after a scan that set this field.
        /// </summary>
        private DTOConsignment _lastScannedCn;
        private DTOTrailerLoad _trailerLoad;
        
        /// <summary>
        /// True only for the resend started by ApproveTranshipAsync. It is cleared after the REST
        /// call and again in HandleDepartingResponse, so one approval covers a single request.
        /// </summary>
        private bool _transhipApprovalGranted = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.TrailerLoadScanItem);

            _parent = Parent as TrailerLoadScanActivity;
            _trailerLoad = Database.Instance.CurrentTrailerLoad;

            CreateControlObjects();

            // Registers QueryBarcodeAsync as the async handler for scanned or entered barcodes.
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);

            ResetConsignmentDetails();
            HideResponse();

            // In validate-only mode the loading type choice is hidden.
            // SendDepartingTrailerLoadScanAsync still reads the group's checked id.
            if(Database.Instance.ValidateOnlyMode)
            {
                RadioGroup rg = FindViewById<RadioGroup>(Resource.Id.radioGroup);
                rg.Visibility = ViewStates.Gone;
            }
        }

        private void CreateControlObjects()
        {
            _cnLayout = FindViewById<RelativeLayout>(Resource.Id.consignmentDetailsLayout);
            _cnField = FindViewById<TextView>(Resource.Id.consignmentField);
            _itemField = FindViewById<TextView>(Resource.Id.itemField);
            _itemLabel = FindViewById<TextView>(Resource.Id.itemFieldLabel);
            _senderNameField = FindViewById<TextView>(Resource.Id.senderNameField);
            _senderAddressField = FindViewById<TextView>(Resource.Id.senderAddressField);
            _cnToLabel = FindViewById<TextView>(Resource.Id.commaLabel);
            _receiverNameField = FindViewById<TextView>(Resource.Id.receiverNameField);
            _receiverAddressField = FindViewById<TextView>(Resource.Id.receiverAddressField);
            _responseImage = FindViewById<ImageView>(Resource.Id.scanResponseImage);
            _responseText = FindViewById<TextView>(Resource.Id.scanResponseText);
            _radioGroup = FindViewById<RadioGroup>(Resource.Id.radioGroup);

            _tempButton = FindViewById<Button>(Resource.Id.tempButton);
            _tempButton.Click += OnTempButtonClick;
            // Starts hidden. HandleDepartingResponse shows it, and ResetConsignmentDetails hides
            // it again.
            _tempButton.Visibility = ViewStates.Gone;
        }

        void OnTempButtonClick(object sender, EventArgs e)
        {
            try
            {
                Int32 TAKEN_AT_UNLADING = 2;

                var intent = new Intent(Application.Context, typeof(RecordTemperatureActivity));
                // The temperature screen receives the consignment id, a save-on-done flag and the
                // TakenAt value. The detail and package ids are added only when present and are
                // cast from their nullable form to Int32.
                intent.PutExtra("ConsignmentID", _lastScannedCn.id);
                intent.PutExtra("SaveOnDone", true);
                intent.PutExtra("TakenAt", TAKEN_AT_UNLADING);

                if (_lastScannedCn.ConsignmentDetailID != null)
                {
                    intent.PutExtra("ConsignmentDetailID", (Int32)_lastScannedCn.ConsignmentDetailID);
                }

                if (_lastScannedCn.BarcodedPackageID != null)
                {
                    intent.PutExtra("BarcodedPackageID", (Int32)_lastScannedCn.BarcodedPackageID);
                }

                // Started through the parent with request code 13, so the result is delivered to
                // the parent activity. Nothing starts when there is no parent.
                _parent?.StartActivityForResult(intent, 13);
            }
            catch (Exception ex)
            {
                // Failures are logged to the server and to the local debug log; the user sees no
                // message.
                string msg = "TrailerLoadScanItemActivity.OnTempButtonClick";

                RestServiceFunctions rest = new RestServiceFunctions();
                rest.LogError(ex, "TrailerLoadScanItemActivity.OnTempButtonClick");
                DebugLogWriter.Instance.WriteExceptionLog(msg, ex);
            }
        }

        private void ResetConsignmentDetails()
        {
            _cnField.Text = "";
            _itemField.Text = "";
            _senderNameField.Text = "";
            _senderAddressField.Text = "";
            _receiverNameField.Text = "";
            _receiverAddressField.Text = "";
            _cnLayout.Visibility = ViewStates.Invisible;
            _barcodeEntry.Hint = "Scan Freight Label";
            _tempButton.Visibility = ViewStates.Gone;
        }

        public void HideResponse()
        {
            _responseText.Text = "";
            _responseImage.Visibility = ViewStates.Invisible;
            _responseText.Visibility = ViewStates.Invisible;
        }

        private void DisplayConsignmentDetails(DTOConsignment cn, string scannedBarcode)
        {
            _lastScannedCn = cn;

            _cnLayout.Visibility = ViewStates.Visible;

            _cnField.Text = cn.number;
            _senderNameField.Text = cn.senderName;
            _senderAddressField.Text = cn.senderAddressShort;
            _receiverNameField.Text = cn.receiverName;
            _receiverAddressField.Text = cn.receiverAddressShort;

            // An itemNumber of 0 shows the "LP:" label with the scanned barcode. A positive value
            // such as 3 shows "Item#:" and 3, and a negative value shows "N/A".
            if (cn.itemNumber == 0)
            {
                _itemLabel.Text = "LP:";
                _itemField.Text = scannedBarcode;
            }
            else
            {
                _itemLabel.Text = "Item#:";
                _itemField.Text = cn.itemNumber <= 0 ? "N/A" : cn.itemNumber.ToString();
            }

            // The address fields are shrunk only in landscape, and only when their text is too
            // long.
            if (HelperFunctions.IsLandscape(this))
            {
                HelperFunctions.ResizeFontIfTextTooLong(_senderAddressField, _cnToLabel);
                HelperFunctions.ResizeFontIfTextTooLong(_receiverAddressField);
            }

        }

        private void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beep_failure, false);
            
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.error);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.light_red);

            // The response line is placed below the lowest visible block: the consignment details
            // when shown, otherwise the radio group if visible, otherwise the list label.
            if(_cnLayout.Visibility == ViewStates.Invisible)
            {
                if(_radioGroup.Visibility == ViewStates.Visible)
                {
                    RelativeLayout.LayoutParams rp = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                    rp.AddRule(LayoutRules.Below, _radioGroup.Id);
                }
                else
                {
                    RelativeLayout.LayoutParams rp = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                    rp.AddRule(LayoutRules.Below, Resource.Id.listLabel);
                }
                
            }
            else
            {
                RelativeLayout.LayoutParams rp = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                rp.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        private void ShowScanSucess(string description, bool playSound = true)
        {
            if(playSound)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_success, false);
            }
            
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.tick);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.dark_green);

            // Unlike the error placement, success placement ignores the radio group and falls back
            // to the list label.
            if(_cnLayout.Visibility == ViewStates.Invisible)
            {
                RelativeLayout.LayoutParams rp = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                rp.AddRule(LayoutRules.Below, Resource.Id.listLabel);
            }
            else
            {
                RelativeLayout.LayoutParams rp = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                rp.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        private async System.Threading.Tasks.Task QueryBarcodeAsync()
        {
            // Read before anything clears the entry. The same value is used for the request and
            // for the exception message.
            string scannedBarcode = _barcodeEntry.Text;
            try
            {
                // Missing-items polling is paused during the scan; HandleDepartingResponse decides
                // whether to restart it.
                _parent?.StopMissingItemsTimer();
                _parent?.ShowScanningTab();

                DebugLogWriter.Instance.WriteLog("TrailerLoadActivity.QueryBarcode - [" + scannedBarcode + "]");

                HideResponse();

                HideSoftInput();

                DisableScanner();

                ShowSearchingDialog();
                
                // Resumes on the UI context so the catch and finally can touch views; UI work inside
                // SendDepartingTrailerLoadScanAsync is posted to the UI thread.
                await SendDepartingTrailerLoadScanAsync(scannedBarcode);
            }
            catch (Exception ex)
            {
                HandleQueryConsignmentException(ex, scannedBarcode);
            }
            finally
            {
                // Runs whether the send succeeded or threw, so the scanner does not stay disabled
                // after a failure.
                EnableScanner();
            }
        }

        private async System.Threading.Tasks.Task SendDepartingTrailerLoadScanAsync(string scannedBarcode)
        {
            // The loading type is Conveyable unless the uncovered radio button is checked.
            LoadingType loadingType = LoadingType.Conveyable;
            if(_radioGroup.CheckedRadioButtonId == Resource.Id.uncoveredRadioButton)
            {
                loadingType = LoadingType.Unconveyable;
            }

            RestServiceFunctions rest = new RestServiceFunctions();
            // The approval flag goes out with this request and is cleared straight after, before
            // the response is handled.
            DTODepartingTrailerLoadResponse response = await rest.DepartingTrailerLoadScanAsync(_trailerLoad, loadingType, scannedBarcode, _transhipApprovalGranted).ConfigureAwait(false);
            _transhipApprovalGranted = false;

            // Because of ConfigureAwait(false) this point may be off the UI thread, so response
            // handling is posted to it.
            RunOnUiThread(() =>
            {
                HandleDepartingResponse(response, rest, scannedBarcode);
            });
        }

        private void HandleQueryConsignmentException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beep_failure, false);

            string msg = "TrailerLoadActivity.QueryBarcode [" + barcode + "]";

            DismissSearchDialog();

            HelperFunctions.HandleQueryException(ex, msg, OkDialogButtonClick, this);

            // The entry is cleared so the next scan starts empty.
            _barcodeEntry.Text = "";
        }

        private void HandleDepartingResponse(DTODepartingTrailerLoadResponse response, RestServiceFunctions rest, string scannedBarcode)
        {
            // Cleared first; the tranship branch puts the barcode back so that approval can resend
            // it.
            _barcodeEntry.Text = "";

            _transhipApprovalGranted = false;

            DismissSearchDialog();

            // Null means the request failed without throwing. HandleNullRestResponse fills in the
            // description shown in red.
            if (response == null)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failure, false);
                
                string msg = "";
                string description = "";

                HelperFunctions.HandleNullRestResponse(rest, ref msg, ref description);

                ShowResponseError(description);
            }
            else
            {
                // The checks run in order: an LPN not linked to a consignment, then a missing
                // consignment, then tranship approval, and only then details and messages.
                if (response.linkToCons)
                {
                    ShowResponseError("LPN Scanned but not linked to a consignment. Please scan or enter the consignment number");
                }
                else if (response.cn == null)
                {
                    ShowResponseError("Consignment cannot be found");
                }
                else if (response.RequiresTranshipApproval)
                {
                    string message = HelperFunctions.GenerateDestinationWarning(
                        response.cn.number, 
                        _trailerLoad.number, 
                        response.cn.to, 
                        _trailerLoad.to, 
                        _trailerLoad.LoadType == DTOTrailerLoadType.LoadType.Delivery ?
                        HelperFunctions.DestinationWarningType.LoadingDelivery : 
                        HelperFunctions.DestinationWarningType.LoadingTransfer);
                    
                    // Restored so that QueryBarcodeAsync, rerun by ApproveTranshipAsync, reads the
                    // same barcode from the entry.
                    _barcodeEntry.Text = scannedBarcode;

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Destination Warning");
                    alert.SetMessage(message);
                    // The positive button is labelled "No" and rejects, while the negative button
                    // "Yes" approves. The dialog cannot be cancelled, so one of them must be
                    // pressed.
                    alert.SetPositiveButton("No", RejectTranship);
                    alert.SetNegativeButton("Yes", ApproveTranshipAsync);
                    alert.SetCancelable(false);
                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
                else
                {
                    if(response.cn != null)
                    {
                        DisplayConsignmentDetails(response.cn, scannedBarcode);
                    }

                    // Details are shown even when the server returns an error message. The
                    // temperature button appears only on success, and only when the consignment
                    // has a product group name.
                    if (!String.IsNullOrWhiteSpace(response.errMsg))
                    {
                        ShowResponseError(response.errMsg);
                    }
                    else
                    {
                        ShowScanSucess(response.SuccessMsg);

                        if (!String.IsNullOrWhiteSpace(response.cn?.DetailLineFreightProductGroupName))
                        {
                            _tempButton.Visibility = ViewStates.Visible;
                        }
                    }

                }
            }

            // After any response, including errors, the parent's missing-items timer restarts when
            // the login enables loading via missing items and the temperature button is hidden.
            if (Database.Instance.LoginResponse.LoadViaMissingItems && _tempButton.Visibility != ViewStates.Visible)
            {
                _parent?.StartMissingItemsTimer();
            }
        }

        /// <summary>
        /// This is async void because it is a dialog click handler. It sets the flag and reruns the
        /// full scan, so the request carries approval and the flag is cleared afterwards.
        /// </summary>
        internal async void ApproveTranshipAsync(object sender, DialogClickEventArgs args)
        {
            _transhipApprovalGranted = true;
            await QueryBarcodeAsync();
        }

        /// <summary>
        /// Drops the scan: it clears the entry and the response line and turns the scanner back on.
        /// </summary>
        internal void RejectTranship(object sender, DialogClickEventArgs args)
        {
            _barcodeEntry.Text = "";
            HideResponse();
            EnableScanner();
        }

        /// <summary>
        /// Called when the exception dialog from HandleQueryConsignmentException is closed.
        /// </summary>
        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

    }
}
