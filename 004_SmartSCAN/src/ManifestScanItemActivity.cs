/*
 * Scan-entry screen for loading freight onto the current manifest. Each scanned barcode is sent to
 * the server with the chosen loading method, and the result is shown as consignment details plus a
 * tick or cross message. QueryBarcodeAsync is the entry point handed to the base class. It pauses
 * the parent's missing-items timer, disables the scanner and sends the scan through
 * SendDepartingManifestScanAsync. HandleDepartingResponse then updates the screen on the UI
 * thread. A destination mismatch opens a dialog whose Yes answer sets _transhipApprovalGranted and
 * repeats the same scan.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Media;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    [Activity(Label = "ManifestScanItemActivity", Theme = "@style/ActivityTheme")]
    public class ManifestScanItemActivity : ScanEntryActivityBase
    {
        private RadioGroup _radioGroup;
        private RelativeLayout _cnLayout;
        private TextView _cnField;
        private TextView _itemField;
        private TextView _itemLabel;
        private TextView _cnTotalQtyField;
        private TextView _senderNameField;
        private TextView _senderAddressField;
        private TextView _cnToLabel;
        private TextView _receiverNameField;
        private TextView _receiverAddressField;
        private TextView _responseText;
        private ImageView _responseImage;
        private Button _tempButton;

        /// <summary>
        /// Hosting activity, used to switch tabs, drive the missing-items timer and start the
        /// temperature screen. It is null when the parent is another type, and each use here guards
        /// with ?.
        /// </summary>
        private ManifestScanActivity _parent;
        /// <summary>
        /// Consignment last shown by DisplayConsignmentDetails; the temperature button reads its
        /// IDs.
        /// </summary>
        private DTOConsignment _lastScannedCn;
        /// <summary>
        /// Load captured once at creation, sent with every scan and used in the destination
        /// warning.
        /// </summary>
        private DTOManifest _manifest;
        /// <summary>
        /// Set only by ApproveTranship and sent with the next scan request. It is cleared when that
        /// request returns and again when its response is handled, so one approval covers one scan.
        /// </summary>
        private bool _transhipApprovalGranted;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ManifestScanItemLayout);

            _parent = Parent as ManifestScanActivity;

            _manifest = Database.Instance.CurrentLoad;

            CreateControlObjects();

            // Runs after CreateControlObjects and before ResetConsignmentDetails, which writes to
            // the found controls and to _barcodeEntry; QueryBarcodeAsync becomes the base class
            // handler for entered barcodes.
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);
            ResetConsignmentDetails();
            HideResponse();

            // In validate-only mode the loading-method choice is hidden, so hand unload cannot be
            // picked on this screen.
            if (Database.Instance.ValidateOnlyMode)
            {
                var radGrp = FindViewById<RadioGroup>(Resource.Id.radioGroup);
                radGrp.Visibility = ViewStates.Gone;
            }
        }

        private void CreateControlObjects()
        {
            _cnLayout = FindViewById<RelativeLayout>(Resource.Id.cnLayout);
            _cnField = FindViewById<TextView>(Resource.Id.cnField);
            _itemField = FindViewById<TextView>(Resource.Id.itemField);
            _itemLabel = FindViewById<TextView>(Resource.Id.itemLabel);
            _cnTotalQtyField = FindViewById<TextView>(Resource.Id.cnTotalQtyField);
            _senderNameField = FindViewById<TextView>(Resource.Id.senderNameField);
            _senderAddressField = FindViewById<TextView>(Resource.Id.senderAddressField);
            _cnToLabel = FindViewById<TextView>(Resource.Id.cnToLabel);
            _receiverNameField = FindViewById<TextView>(Resource.Id.receiverNameField);
            _receiverAddressField = FindViewById<TextView>(Resource.Id.receiverAddressField);
            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
            _radioGroup = FindViewById<RadioGroup>(Resource.Id.radioGroup);
            _tempButton = FindViewById<Button>(Resource.Id.tempButton);
            // The temperature button starts hidden and is shown only after a successful scan whose
            // consignment names a freight product group.
            _tempButton.Click += OnTempButtonClick;
            _tempButton.Visibility = ViewStates.Gone;
        }

        private void ResetConsignmentDetails()
        {
            _cnField.Text = "";
            _itemField.Text = "";
            _cnTotalQtyField.Text = "";
            _senderNameField.Text = "";
            _senderAddressField.Text = "";
            _receiverNameField.Text = "";
            _receiverAddressField.Text = "";
            // Invisible rather than Gone, so the block keeps its space; the response methods check
            // this state to decide where the message goes.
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


        /// <summary>
        /// Shows the consignment block and remembers cn for the temperature button. totalQty is
        /// formatted with group separators and no decimals, e.g. 1234 shows as 1,234 under a
        /// culture that uses commas.
        /// </summary>
        private void DisplayConsignmentDetails(DTOConsignment cn, string scannedBarcode)
        {
            _lastScannedCn = cn;
            _cnLayout.Visibility = ViewStates.Visible;
            _cnField.Text = cn.number;
            _cnTotalQtyField.Text = cn.totalQty.ToString("n0");
            _senderNameField.Text = cn.senderName;
            _senderAddressField.Text = cn.senderAddressShort;
            _receiverNameField.Text = cn.receiverName;
            _receiverAddressField.Text = cn.receiverAddressShort;

            // With itemNumber 0 the label reads "LP:" and the scanned barcode itself is shown. A
            // positive number such as 3 shows "3", and a negative one shows "N/A".
            if (cn.itemNumber == 0)
            {
                _itemLabel.Text = "LP:";
                _itemField.Text = scannedBarcode;
            }
            else
            {
                _itemLabel.Text = "Item#:";
                _itemField.Text = cn.itemNumber > 0 ? cn.itemNumber.ToString() : "N/A";
            }

            // The address fields are shrunk to fit only in landscape; the sender call also
            // receives the "to" label.
            if(HelperFunctions.IsLandscape(this))
            {
                HelperFunctions.ResizeFontIfTextTooLong(_senderAddressField, _cnToLabel);
                HelperFunctions.ResizeFontIfTextTooLong(_receiverAddressField);
            }
        }

        /// <summary>
        /// Opens the temperature screen for the last shown consignment, asking it to save when done
        /// and tagging the reading as taken at scan. The parent starts it with request code 13, the
        /// code that the load activities' OnActivityResult checks before showing the missing-items
        /// tab.
        /// </summary>
        private void OnTempButtonClick(object sender, EventArgs e)
        {
            try
            {
                var recordTemp = new Intent(Application.Context, typeof(RecordTemperatureActivity));
                recordTemp.PutExtra("ConsignmentID", _lastScannedCn.id);
                recordTemp.PutExtra("SaveOnDone", true);
                recordTemp.PutExtra("TakenAt", (int)DTOConsignmentTemperatureCheck.ScanType.RecordAtScan);
                // The detail and package IDs are optional and are added as extras only when
                // present.
                if(_lastScannedCn.ConsignmentDetailID.HasValue)
                {
                    recordTemp.PutExtra("ConsignmentDetailID", _lastScannedCn.ConsignmentDetailID.Value);
                }
                if(_lastScannedCn.BarcodedPackageID.HasValue)
                {
                    recordTemp.PutExtra("BarcodedPackageID", _lastScannedCn.BarcodedPackageID.Value);
                }
                _parent?.StartActivityForResult(recordTemp, 13);
            }
            catch (Exception ex)
            {
                var methodName = "ManifestScanItemActivity.OnTempButtonClick";
                var rest = new RestServiceFunctions();
                rest.LogError(ex, methodName);
                DebugLogWriter.Instance.WriteExceptionLog(methodName, ex);
            }
        }

        /// <summary>
        /// Plays the error sound and shows a red cross message. The message goes below the
        /// consignment block when that block is visible. Otherwise it goes below the loading-method
        /// radio group when that is showing, or else below the barcode label.
        /// </summary>
        private void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Error, false);
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Mipmap.ic_cross_24);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.app_theme_button_text_colour_red);
            if (_cnLayout.Visibility == ViewStates.Invisible)
            {
                if (_radioGroup.Visibility == ViewStates.Visible)
                {
                    var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                    layoutParams.AddRule(LayoutRules.Below, _radioGroup.Id);
                }
                else
                {
                    var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                    layoutParams.AddRule(LayoutRules.Below, Resource.Id.barcodeLabel);
                }
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        /// <summary>
        /// Success counterpart of ShowResponseError, with a tick, the normal colour and an optional
        /// sound. When the consignment block is hidden the message always goes below the barcode
        /// label, whatever the radio group shows.
        /// </summary>
        private void ShowScanSucess(string description, bool playSound = true)
        {
            if (playSound)
            {
                PlaySound.PlayNotification(this, Resource.Raw.Success, false);
            }
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Mipmap.ic_tick_24);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.app_theme_button_text_colour);
            if (_cnLayout.Visibility == ViewStates.Invisible)
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, Resource.Id.barcodeLabel);
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
        }

        /// <summary>
        /// The barcode text is read first because HandleDepartingResponse clears the entry later.
        /// The missing-items timer is stopped and the scanning tab shown so the result is visible.
        /// The scanner stays disabled for the request and is re-enabled in finally.
        /// </summary>
        private async Task QueryBarcodeAsync()
        {
            string barcode = _barcodeEntry.Text;
            try
            {
                _parent?.StopMissingItemsTimer();
                _parent?.ShowScanningTab();
                DebugLogWriter.Instance.WriteLog($"ManifestActivity.QueryBarcode - [{barcode}]");

                HideResponse();
                HideSoftInput();
                DisableScanner();
                ShowSearchingDialog();
                // ConfigureAwait(false) lets the rest run off the UI thread, which is why the
                // response and any exception are passed back through RunOnUiThread.
                await SendDepartingManifestScanAsync(barcode).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => HandleQueryConsignmentException(ex, barcode));
            }
            finally
            {
                EnableScanner();
            }
        }

        private async Task SendDepartingManifestScanAsync(string scannedBarcode)
        {
            // Forklift is the default loading method; only a checked hand-unload radio button
            // changes it.
            LoadingType loadingType = LoadingType.Forklift;
            if (_radioGroup.CheckedRadioButtonId == Resource.Id.radioHandUnload)
            {
                loadingType = LoadingType.Handunload;
            }

            var rest = new RestServiceFunctions();
            // The approval flag goes with this request and is reset once the request completes,
            // whatever the result.
            var response = await rest.DepartingManifestScanAsync(_manifest, loadingType, scannedBarcode, _transhipApprovalGranted).ConfigureAwait(false);
            _transhipApprovalGranted = false;
            RunOnUiThread(() => 
            { 
                HandleDepartingResponse(response, rest, scannedBarcode); 
            });
        }

        /// <summary>
        /// Shows the exception through the shared helper with an OK button that re-enables the
        /// scanner, then clears the entry. If that handling itself throws, the second error is
        /// logged locally and sent to the server. The scanner is re-enabled in either case.
        /// </summary>
        private void HandleQueryConsignmentException(Exception ex, string barcode)
        {
            try
            {
                PlaySound.PlayNotification(this, Resource.Raw.Error, false);
                string title = $"ManifestActivity.QueryBarcode [{barcode}]";
                DismissSearchDialog();
                HelperFunctions.HandleQueryException(ex, title, OkDialogButtonClick, this);
                _barcodeEntry.Text = "";
            }
            catch (Exception ex2)
            {
                string methodName = "ManifestScanItemActivity.HandleQueryConsignmentException";
                var dtoEx = RestServiceFunctions.CreateAppException(ex2, methodName, true);
                DebugLogWriter.Instance.WriteExceptionLog(methodName, ex2);
                RestServiceFunctions.SendApplicationExceptionLogAsync(dtoEx);
            }
            finally
            {
                EnableScanner();
            }
        }

        /// <summary>
        /// Resets the entry, the approval flag, the searching dialog and the temperature button,
        /// then checks cases in this order: no response, an LPN not linked to a consignment, no
        /// consignment, and a needed tranship approval. Otherwise it is a normal result, which
        /// shows the details with either the server's error message or its success message.
        /// </summary>
        private void HandleDepartingResponse(DTODepartingManifestResponse response, RestServiceFunctions rest, string scannedBarcode)
        {
            _barcodeEntry.Text = "";
            _transhipApprovalGranted = false;
            DismissSearchDialog();
            _tempButton.Visibility = ViewStates.Gone;
            if (response == null)
            {
                PlaySound.PlayNotification(this, Resource.Raw.Error, false);
                string errTitle = "";
                string errMessage = "";
                // A null response carries no message, so the helper fills the title and message
                // from the same RestServiceFunctions instance that made the call.
                HelperFunctions.HandleNullRestResponse(rest, ref errTitle, ref errMessage);
                ShowResponseError(errMessage);
            }
            else if (response.linkToCons)
            {
                ShowResponseError("LPN Scanned but not linked to a consignment. Please scan or enter the consignment number");
            }
            else if (response.cn == null)
            {
                ShowResponseError("Consignment cannot be found");
            }
            else if (response.RequiresTranshipApproval)
            {
                // Builds the warning text from the consignment's and the manifest's numbers and
                // destinations.
                var transhipWarn = HelperFunctions.GenerateDestinationWarning(response.cn.number, _manifest.number, response.cn.to, _manifest.to, 
                    HelperFunctions.DestinationWarningType.Manifest);
                // QueryBarcodeAsync reads the barcode from the entry, so restoring it here lets an
                // approval resend the same scan.
                _barcodeEntry.Text = scannedBarcode;  //Reset barcode for saving purposes
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("Destination Warning");
                builder.SetMessage(transhipWarn);
                // "No" is the positive button and "Yes" the negative one. No discards the scan,
                // and Yes resends it with approval.
                builder.SetPositiveButton("No", new EventHandler<DialogClickEventArgs>(RejectTranship));
                builder.SetNegativeButton("Yes", new EventHandler<DialogClickEventArgs>(ApproveTranship));
                // Not cancelable, so the scan must be approved or rejected explicitly.
                builder.SetCancelable(false);
                var dialog = builder.Create();
                dialog.Show();
            }
            else
            {
                if (response.cn != null)
                {
                    DisplayConsignmentDetails(response.cn, scannedBarcode);
                }

                if (!string.IsNullOrWhiteSpace(response.errMsg))
                {
                    ShowResponseError(response.errMsg);
                }
                else
                {
                    ShowScanSucess(response.SuccessMsg);
                    // The temperature button appears only on success when the consignment names a
                    // freight product group.
                    if (!string.IsNullOrWhiteSpace(response.cn?.DetailLineFreightProductGroupName))
                    {
                        _tempButton.Visibility = ViewStates.Visible;
                    }
                }
            }

            // When loading through missing items, the parent's timer restarts after each result,
            // including errors and the tranship dialog, since the button was hidden at the start.
            // It is skipped while the temperature button is visible, which leaves the scanning tab
            // in place for the reading.
            if (Database.Instance.LoginResponse.LoadViaMissingItems && _tempButton.Visibility != ViewStates.Visible)
            {
                _parent?.StartMissingItemsTimer();
            }
        }

        /// <summary>
        /// async void because it is a dialog event handler; it depends on the barcode restored into
        /// the entry before the dialog opened.
        /// </summary>
        internal async void ApproveTranship(object sender, DialogClickEventArgs args)
        {
            _transhipApprovalGranted = true;
            await QueryBarcodeAsync();
        }

        /// <summary>
        /// Drops the scan that needed approval and readies the scanner for the next one.
        /// </summary>
        internal void RejectTranship(object sender, DialogClickEventArgs args)
        {
            _barcodeEntry.Text = "";
            HideResponse();
            EnableScanner();
        }

        /// <summary>
        /// OK on the exception dialog only re-enables the scanner.
        /// </summary>
        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }
    }
}
