/*
 * Drives a two-step scanning screen: the operator first scans a consignment number, which is
 * looked up through RestServiceFunctions, and then scans license plates that are linked one by one
 * to that consignment. QueryBarcode is the single handler given to the scan base class, and
 * _scanMode decides which of the two server calls it makes. A successful consignment lookup stores
 * the result in _lastScannedCn and switches to plate mode. In plate mode the consignment's numbers
 * and parties are displayed, and the plate count is refreshed after each link. The
 * next-consignment button returns to consignment mode and blanks the display, while the finished
 * button closes the screen.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    [Activity(Label = "ApplyLicensePlatesActivity", Theme = "@style/ActivityTheme")]
    public class ApplyLicensePlatesActivity : ScanEntryActivityBase
    {

        /// <summary>
        /// The two states of the screen; SetScanMode is the only place that changes the current
        /// value, and QueryBarcode branches on it.
        /// </summary>
        public enum ScanMode
        {
            ScanConsignment,
            ScanLicensePlate
        };
        private ImageButton _clearButton;
        private Button _finishedButton;
        private Button _nextConsignmentButton;

        private RelativeLayout _cnLayout;
        private TextView _cnField;
        private TextView _cnLabel;
        private TextView _lpnQtyField;
        private TextView _totalQtyField;
        private TextView _totalQtyLabel;
        private TextView _cnFromLabel;
        private TextView _senderName;
        private TextView _senderAddress;
        private TextView _cnToLabel;
        private TextView _receiverName;
        private TextView _receiverAddress;
        private TextView _responseText;
        private ImageView _responseImage;

        /// <summary>
        /// Written only at the end of SetScanMode, after the display has been switched over.
        /// </summary>
        private ScanMode _scanMode;
        /// <summary>
        /// Must be set before plate mode is entered, because ShowConsignmentDetails reads it and
        /// each plate link sends it to the server.
        /// </summary>
        private DTOConsignment _lastScannedCn;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ApplyLicensePlatesLayout);

            // Controls are looked up before the base class is initialised and before SetScanMode,
            // which writes to them; QueryBarcode is passed to the base class as the barcode
            // handler.
            CreateControlObjects();
            InitialiseAbstract(savedInstanceState, QueryBarcode);

            // Every visit starts in consignment mode with empty details and no response message.
            SetScanMode(ScanMode.ScanConsignment);
            HideResponse();

            // With scanning allowed on a device that has a built-in scanner, both action buttons
            // are anchored to the bottom of their RelativeLayout parent.
            if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
            {
                var finishedLayoutParams =
                    (RelativeLayout.LayoutParams)_finishedButton.LayoutParameters;
                var nextCnLayoutParams =
                    (RelativeLayout.LayoutParams)_nextConsignmentButton.LayoutParameters;

                finishedLayoutParams.AddRule(LayoutRules.AlignParentBottom);
                nextCnLayoutParams.AddRule(LayoutRules.AlignParentBottom);
            }
        }

        private void CreateControlObjects()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            // Only empties the entry field; the mode and the shown consignment stay as they are.
            _clearButton.Click += (sender, e) => { _barcodeEntry.Text = ""; };

            _finishedButton = FindViewById<Button>(Resource.Id.finishedButton);
            // Both action buttons use raw touch events: Down only shows the pressed state, and the
            // action runs on Up.
            _finishedButton.Touch += OnFinishedButtonTouch;

            _nextConsignmentButton = FindViewById<Button>(Resource.Id.nextConsignmentButton);
            _nextConsignmentButton.Touch += OnNextConsignmentButtonTouch;

            _cnLayout = FindViewById<RelativeLayout>(Resource.Id.cnLayout);

            _cnField = FindViewById<TextView>(Resource.Id.cnField);
            _cnLabel = FindViewById<TextView>(Resource.Id.cnNoLabel);
            _lpnQtyField = FindViewById<TextView>(Resource.Id.lpnQtyField);
            _totalQtyField = FindViewById<TextView>(Resource.Id.totalQtyField);
            _totalQtyLabel = FindViewById<TextView>(Resource.Id.totalQtyLabel);

            _cnFromLabel = FindViewById<TextView>(Resource.Id.cnFromLabel);
            _senderName = FindViewById<TextView>(Resource.Id.senderNameField);
            _senderAddress = FindViewById<TextView>(Resource.Id.senderAddressField);

            _cnToLabel = FindViewById<TextView>(Resource.Id.cnToLabel);
            _receiverName = FindViewById<TextView>(Resource.Id.receiverNameField);
            _receiverAddress = FindViewById<TextView>(Resource.Id.receiverAddressField);

            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
        }

        /// <summary>
        /// Consignment mode blanks every detail field and hides next-consignment; plate mode fills
        /// the details from _lastScannedCn, shows the consignment block and offers
        /// next-consignment.
        /// </summary>
        private void SetScanMode(ScanMode mode)
        {
            switch (mode)
            {
                case ScanMode.ScanConsignment:
                    ResetConsignmentDetails();
                    _nextConsignmentButton.Visibility = ViewStates.Invisible;
                    break;
                case ScanMode.ScanLicensePlate:
                    ShowConsignmentDetails();
                    ShowCnFields();
                    _nextConsignmentButton.Visibility = ViewStates.Visible;
                    break;
            }

            _scanMode = mode;
        }

        /// <summary>
        /// Blanking the quantity fields matters to QueryBarcode: empty text fails to parse and
        /// yields 0, so the plate limit check is skipped until a consignment is loaded.
        /// </summary>
        private void ResetConsignmentDetails()
        {
            _cnField.Text = "";
            _lpnQtyField.Text = "";
            _totalQtyField.Text = "";
            _senderName.Text = "";
            _senderAddress.Text = "";
            _receiverName.Text = "";
            _receiverAddress.Text = "";
            HideResponse();

            _barcodeEntry.Hint = "Scan Consignment Number";

            _cnLayout.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Called before each query so an old message does not stay next to a new result.
        /// </summary>
        public void HideResponse()
        {
            _responseText.Text = "";
            _responseImage.Visibility = ViewStates.Invisible;
            _responseText.Visibility = ViewStates.Invisible;
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _lastScannedCn = null;
        }

        /// <summary>
        /// Shows a red error with the failure sound, placed below the consignment block when that
        /// block is visible, otherwise directly below the scan entry.
        /// </summary>
        private void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Mipmap.error_icon);
            _responseText.Text = description;

            HelperFunctions.SetTextColor(_responseText, Resource.Color.smartscan_ink_red);

            if (_cnLayout.Visibility == ViewStates.Visible)
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, Resource.Id.scanEntry);
            }
        }

        /// <summary>
        /// Green success counterpart of ShowResponseError; here the position is chosen from the
        /// visibility of the consignment number label rather than the whole block.
        /// </summary>
        private void ShowScanSucess(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.scannersuccess);
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Mipmap.success_icon);
            _responseText.Text = description;

            HelperFunctions.SetTextColor(_responseText, Resource.Color.smartscan_ink_green);

            if (_cnLabel.Visibility == ViewStates.Invisible)
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, Resource.Id.scanEntry);
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        /// <summary>
        /// Runs for each submitted barcode. The quantity limit and the license-plate check in
        /// consignment mode are decided locally; only then is one server call made, chosen by
        /// _scanMode.
        /// </summary>
        private async void QueryBarcode()
        {
            var barcode = _barcodeEntry.Text;
            DebugLogWriter.Instance.WriteLog($"ApplyLicensePlatesActivity.QueryBarcode - [{barcode}]");

            // The fields are written with the n0 format, so group separators are accepted when
            // parsing back; in a culture using commas "1,200" gives 1200. A field that fails to
            // parse gives 0.
            int.TryParse(_lpnQtyField.Text, NumberStyles.Integer | NumberStyles.AllowThousands,
                CultureInfo.CurrentCulture, out var currentLpnQty);
            int.TryParse(_totalQtyField.Text, NumberStyles.Integer | NumberStyles.AllowThousands,
                CultureInfo.CurrentCulture, out var totalFreightQty);
            // Refuses another plate once the linked count reaches the total: with 5 of 5 linked
            // the scan is refused, with 4 of 5 it goes ahead. A count of 0 always passes.
            if (currentLpnQty != 0 && currentLpnQty >= totalFreightQty)
            {
                ShowResponseError("LP limit cannot exceed the total freight quantity");
                EnableScanner();
                return;
            }

            try
            {
                // The success path below re-enables the scanner and dismisses the searching dialog
                // after the response is handled.
                HideResponse();
                HideSoftInput();
                DisableScanner();
                ShowSearchingDialog();

                var rest = new RestServiceFunctions();

                if (_scanMode == ScanMode.ScanConsignment)
                {
                    // A barcode that looks like a license plate (LPN prefix or SSCC form) is
                    // rejected here without contacting the server.
                    if (HelperFunctions.IsValidLPNPrefix(barcode) || HelperFunctions.IsSSCCBarcode(barcode))
                    {
                        ShowResponseError(
                            "Scanned barcode is a license plate. Please scan (or enter) a consignment number first");
                    }
                    else
                    {
                        var response = await rest.QueryConsignmentNumber(barcode);
                        HandleQueryNumberResponse(rest, barcode, response);
                    }
                }
                else
                {
                    var response = await rest.LinkLicenseToConsignment(_lastScannedCn, barcode);
                    HandleScanLicenceResponse(rest, barcode, response);
                }

                EnableScanner();
                DismissSearchDialog();
            }
            catch (Exception ex)
            {
                // The scanner is not re-enabled on this path; OkDialogButtonClick, passed on by
                // HandleQueryConsignmentException, turns it back on.
                HandleQueryConsignmentException(ex, barcode);
            }
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Plays the failure sound, closes the searching dialog and clears the entry; the mode and
        /// consignment details are left unchanged, so the operator can scan again.
        /// </summary>
        private void HandleQueryConsignmentException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

            var debug = $"ApplyLicensePlatesActivity.QueryBarcode [{barcode}]";
            DismissSearchDialog();

            HelperFunctions.HandleQueryException(ex, debug, OkDialogButtonClick, this);

            _barcodeEntry.Text = "";
        }

        /// <summary>
        /// The entry is cleared first in every case. A null reply shows a message built by
        /// HelperFunctions.HandleNullRestResponse from the REST object; a non-blank errMsg is shown
        /// as is; otherwise the success text appears and the LPN count is replaced by the server's
        /// packageCount, which the next limit check reads.
        /// </summary>
        private void HandleScanLicenceResponse(RestServiceFunctions rest, string license,
            DTOLinkLicenceResponse response)
        {
            _barcodeEntry.Text = "";

            if (response == null)
            {
                var error = $"Apply LicepackageCountnse Plates [LinkLicence] Scan Error:{license} - RESEPOSNE IS NULL";
                DebugLogWriter.Instance.WriteLog(error);

                var emailRecipient = "";
                var responseMessage = "";

                HelperFunctions.HandleNullRestResponse(rest, ref emailRecipient, ref responseMessage);

                ShowResponseError(responseMessage);

                return;
            }

            if (!string.IsNullOrWhiteSpace(response.errMsg))
            {
                DebugLogWriter.Instance.WriteLog($"ApplyLicensePlates[LinkLicence] - Number:{license} - errMsg:{response.errMsg}");
                ShowResponseError(response.errMsg);
                return;
            }

            ShowScanSucess(response.successMsg);
            _lpnQtyField.Text = response.packageCount.ToString("n0");
        }

        /// <summary>
        /// A null reply shows the REST failure message and resets the details; a server errMsg
        /// leaves the screen in consignment mode. Only a clean reply stores response.cn and then
        /// switches to plate mode, in that order because SetScanMode reads _lastScannedCn.
        /// </summary>
        private void HandleQueryNumberResponse(RestServiceFunctions rest, string number,
            DTOQueryConnoteResponse response)
        {
            _barcodeEntry.Text = "";

            if (response == null)
            {
                var error = $"Apply License Plates [QueryNumber] Scan Error:{number} - RESEPOSNE IS NULL";
                DebugLogWriter.Instance.WriteLog(error);

                var emailRecipient = "";
                var responseMessage = "";

                HelperFunctions.HandleNullRestResponse(rest, ref emailRecipient, ref responseMessage);

                ShowResponseError(responseMessage);

                ResetConsignmentDetails();

                return;
            }

            if (!string.IsNullOrWhiteSpace(response.errMsg))
            {
                DebugLogWriter.Instance.WriteLog($"ApplyLicensePlates[QueryNumber] - Number:{number} - errMsg:{response.errMsg}");
                ShowResponseError(response.errMsg);
                return;
            }

            _lastScannedCn = response.cn;
            SetScanMode(ScanMode.ScanLicensePlate);
        }

        /// <summary>
        /// Counts use n0, so 1234 shows as 1,234 in an English culture. In landscape the address
        /// texts go to HelperFunctions.ResizeFontIfTextTooLong, the sender address together with
        /// the To label.
        /// </summary>
        private void ShowConsignmentDetails()
        {
            _cnField.Text = _lastScannedCn.number;
            _lpnQtyField.Text = _lastScannedCn.packageCount.ToString("n0");
            _totalQtyField.Text = _lastScannedCn.totalQty.ToString("n0");
            _senderName.Text = _lastScannedCn.senderName;
            _senderAddress.Text = _lastScannedCn.senderAddressShort;
            _receiverName.Text = _lastScannedCn.receiverName;
            _receiverAddress.Text = _lastScannedCn.receiverAddressShort;

            if (HelperFunctions.IsLandscape(this))
            {
                HelperFunctions.ResizeFontIfTextTooLong(_senderAddress, _cnToLabel);
                HelperFunctions.ResizeFontIfTextTooLong(_receiverAddress);
            }
        }

        /// <summary>
        /// Reveals the consignment block and changes the entry hint to ask for plates.
        /// </summary>
        private void ShowCnFields()
        {
            _cnLayout.Visibility = ViewStates.Visible;
            _barcodeEntry.Hint = "Scan Licence Plate";
        }

        /// <summary>
        /// On release the press is logged to the server and the activity finishes with the forward
        /// transition animation.
        /// </summary>
        private void OnFinishedButtonTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                _finishedButton.Pressed = true;
            }

            if (e.Event.Action == MotionEventActions.Up)
            {
                var rest = new RestServiceFunctions();
                rest.LogInformation($"Apply License Plates - Finished Pressed", false);

                Finish();
                OverridePendingTransition(Resource.Animation.activity_next_in,
                    Resource.Animation.activity_next_out);
            }
        }

        /// <summary>
        /// On release the press is logged and the screen returns to consignment mode;
        /// _lastScannedCn keeps its value until the next lookup replaces it.
        /// </summary>
        private void OnNextConsignmentButtonTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                _nextConsignmentButton.Pressed = true;
            }

            if (e.Event.Action == MotionEventActions.Up)
            {
                var rest = new RestServiceFunctions();
                rest.LogInformation($"Apply License Plates - Next Consignment Pressed", false);

                SetScanMode(ScanMode.ScanConsignment);
            }
        }
    }
}
