/*
 * Drives arrival scanning into a depot, sending every scan to
 * RestServiceFunctions.LocalArrivedScan. _lastScannedCn chooses how a scan is sent. When it is
 * null, the barcode goes as freightLP. When it is set, the remembered _lastLicenseScan goes as
 * freightLP and the new barcode as destLP. A reply with a consignment shows its details and
 * remembers the license. A reply with a location shows success and starts a one-shot 3-second
 * timer that clears the screen on the UI thread.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;
using Android.Content.Res;

namespace SmartSCAN
{
    [Activity(Label = "LocalArrivedActivity", Theme = "@style/ActivityTheme")]
    public class LocalArrivedActivity : ScanEntryActivityBase
    {
        ImageButton _clearButton;
        TextView _cnField;
        TextView _cnLabel;
        TextView _itemField;
        TextView _itemLabel;
        TextView _cnFromLabel;
        TextView _senderName;
        TextView _senderAddress;
        TextView _cnToLabel;
        TextView _receiverName;
        TextView _receiverAddress;
        TextView _responseText;
        ImageView _responseImage;
        Timer _timer;
        TimerCallback _timerDelegate;
        /// <summary>
        /// Most recent server reply, kept between calls and disposed in OnDestroy.
        /// </summary>
        DTOLocalArrivedResponse _lastResponse;
        /// <summary>
        /// Barcode that produced the last consignment reply; sent as freightLP when a following
        /// scan is treated as a destination.
        /// </summary>
        string _lastLicenseScan;
        /// <summary>
        /// Non-null switches later scans into destination mode. It is replaced by each consignment
        /// reply and only cleared in OnDestroy.
        /// </summary>
        DTOConsignment _lastScannedCn;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.local_arrived);

            CreateControlObjects();

            // Registers QueryBarcode as the handler the base class calls for each scan.
            InitialiseAbstract(savedInstanceState, QueryBarcode);
            
            ResetConsignmentDetails();
            HideResponse();
            // Must be set before HandleLocalScanResponse creates a timer with it.
            _timerDelegate = new TimerCallback(OnTimerTick);
        }

        void CreateControlObjects()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.clear_button);
            _clearButton.Click += (s, e) => { _barcodeEntry.Text = ""; };
            _cnField = FindViewById<TextView>(Resource.Id.cn_field);
            _cnLabel = FindViewById<TextView>(Resource.Id.cn_label);
            _itemField = FindViewById<TextView>(Resource.Id.item_field);
            _itemLabel = FindViewById<TextView>(Resource.Id.item_label);
            _cnFromLabel = FindViewById<TextView>(Resource.Id.cn_from_label);
            _senderName = FindViewById<TextView>(Resource.Id.sender_name);
            _senderAddress = FindViewById<TextView>(Resource.Id.sender_address);
            _cnToLabel = FindViewById<TextView>(Resource.Id.cn_to_label);
            _receiverName = FindViewById<TextView>(Resource.Id.receiver_name);
            _receiverAddress = FindViewById<TextView>(Resource.Id.receiver_address);
            _responseImage = FindViewById<ImageView>(Resource.Id.response_image);
            _responseText = FindViewById<TextView>(Resource.Id.response_text);
        }

        /// <summary>
        /// Hides every consignment view with Invisible, which keeps its space. ShowResponseError
        /// reads _cnLabel's visibility to decide where to place the message.
        /// </summary>
        void ResetConsignmentDetails()
        {
            
            _cnField.Text = "";
            _itemField.Text = "";
            _senderName.Text = "";
            _senderAddress.Text = "";
            _receiverName.Text = "";
            _receiverAddress.Text = "";
            _barcodeEntry.Hint = "Scan Freight Label";

            _cnField.Visibility = ViewStates.Invisible;
            _cnLabel.Visibility = ViewStates.Invisible;
            _itemField.Visibility = ViewStates.Invisible;
            _itemLabel.Visibility = ViewStates.Invisible;
            _cnFromLabel.Visibility = ViewStates.Invisible;
            _senderName.Visibility = ViewStates.Invisible;
            _senderAddress.Visibility = ViewStates.Invisible;
            _cnToLabel.Visibility = ViewStates.Invisible;
            _receiverName.Visibility = ViewStates.Invisible;
            _receiverAddress.Visibility = ViewStates.Invisible;
        }

        public void HideResponse()
        {
            _responseText.Text = "";
            _responseImage.Visibility = ViewStates.Invisible;
            _responseText.Visibility = ViewStates.Invisible;
        }

        public override void OnBackPressed()
        {
            // Base handling runs first; a HomeActivity on a fresh, cleared task is then started.
            base.OnBackPressed();
            var intent = new Intent(this, typeof(HomeActivity));
            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(intent);
            Finish();
            OverridePendingTransition(Resource.Animation.anim_enter_from_right, Resource.Animation.anim_exit_to_left_short);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_timer != null)
            {
                // Stops the pending timer with -1 due time and period before disposing it, so the
                // tick cannot run after destruction.
                _timer.Change(-1, -1);
                _timer.Dispose();
            }
            _timerDelegate = null;
            if (_lastResponse != null)
            {
                _lastResponse.Dispose();
                _lastResponse = null;
            }
            _lastScannedCn = null;
        }

        /// <summary>
        /// Places the message under the barcode entry when the consignment block is hidden, and
        /// under the receiver address when it is visible.
        /// </summary>
        void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error_tone);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Drawable.err_crossmark_small);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.error_red);
            if(_cnLabel.Visibility == ViewStates.Invisible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, Resource.Id.barcode_entry_mw);
            }
            else
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _receiverAddress.Id);
            }
        }

        void ShowScanSucess(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.good_tone);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Drawable.checkmark_small);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.smartsorter_blue);
            if (_cnLabel.Visibility == ViewStates.Invisible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, Resource.Id.barcode_entry_mw);
            }
            else
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _receiverAddress.Id);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, hence RunOnUiThread for the view updates. It does not
        /// touch _lastScannedCn, so destination mode survives the clear.
        /// </summary>
        void OnTimerTick(object state)
        {
            if (_timer != null)
            {
                _timer.Change(-1, -1);
                _timer.Dispose();
                _timer = null;
            }


            RunOnUiThread(() =>
            {
                ResetConsignmentDetails();
                HideResponse();
            });
            
        }

        /// <summary>
        /// Builds the request from the current stage, awaits the server, then handles the reply.
        /// The scanner is re-enabled and the dialog dismissed on success; the catch handles
        /// failures, since an async void has no caller to report to.
        /// </summary>
        async void QueryBarcode()
        {
            string barcode = _barcodeEntry.Text;
            DebugLogWriter.Instance.WriteLog(String.Format("LocalArrivedActivity.QueryBarcode - [{0}]",barcode)); 
            try
            {
                // Cancels a pending clear so the result of this scan is not wiped.
                if(_timer != null)
                {
                    _timer.Change(-1, -1);
                    _timer.Dispose();
                    _timer = null;
                }

                HideResponse();
                HideSoftInput();
                DisableScanner();
                ShowSearchingDialog();

                RestServiceFunctions rest = new RestServiceFunctions();
                DTOLocalArrivedScan scanData = new DTOLocalArrivedScan();
                // With no consignment shown, the scan is the freight label; otherwise it is the
                // destination for the remembered license.
                if(_lastScannedCn == null)
                {
                    scanData.freightLP = barcode;
                }
                else
                {
                    scanData.freightLP = _lastLicenseScan;
                    scanData.destLP = barcode;
                }
                _lastResponse = await rest.LocalArrivedScan(scanData);
                HandleLocalScanResponse(rest, barcode);
                EnableScanner();
                DismissSearchDialog();
            }
            catch (Exception ex)
            {
                HandleQueryConsignmentException(ex, barcode);
            }
        }

        void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Plays the error tone, closes the searching dialog and shows the error dialog; scanning
        /// resumes only when OK is pressed.
        /// </summary>
        void HandleQueryConsignmentException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error_tone);

            string source = String.Format("LocalArrivedActivity.QueryBarcode [{0}]", barcode);
            DismissSearchDialog();
            HelperFunctions.HandleQueryException(ex, source, OkDialogButtonClick, this);
            _barcodeEntry.Text = "";
        }



        /// <summary>
        /// Checks the stored reply in order: null reply, error text, location, then consignment.
        /// Only the consignment branch updates the remembered license.
        /// </summary>
        void HandleLocalScanResponse(RestServiceFunctions rest, string barcode)
        {
            _barcodeEntry.Text = "";
            if (_lastResponse == null)
            {
                string ErrSource = String.Format("Local Arrived Scan Error:{0} - RESEPOSNE IS NULL", barcode);
                DebugLogWriter.Instance.WriteLog(ErrSource);
                // Builds a two-line message from the last HTTP code and reason. It is shown before
                // the reset below, so its placement uses the visibility the views had before they
                // were hidden.
                ShowResponseError(String.Format("Response Code:{0}{1}Reason:{2}", rest.LastResponseCode,System.Environment.NewLine, rest.LastResponseReason));
                ResetConsignmentDetails();
            }
            else if (!String.IsNullOrWhiteSpace(_lastResponse.errMsg))
            {
                DebugLogWriter.Instance.WriteLog(String.Format("LocalArrivedScanResponse - Barcode:{0} - errMsg:{1}", barcode, _lastResponse.errMsg));
                ShowResponseError(_lastResponse.errMsg);                
            }
            else if (!String.IsNullOrWhiteSpace(_lastResponse.location))
            {
                // For example, location "D12" gives "Scan To Dock Location: 'D12'".
                string resp = String.Format("Scan To Dock Location: '{0}'", _lastResponse.location);
                DebugLogWriter.Instance.WriteLog("Local Arrived Scan - " + resp + " SUCCESS");
                ShowScanSucess(resp);
                _barcodeEntry.Hint = "Scan Freight Label";
                // One-shot clear after 3000 ms; the infinite period stops it from repeating.
                _timer = new Timer(_timerDelegate, null, 3000, Timeout.Infinite);
            }
            else if(_lastResponse.consignment != null)
            {
                // Remembered before the details are shown, because ShowConsignmentDetails switches
                // later scans into destination mode.
                _lastLicenseScan = barcode;
                ShowConsignmentDetails(_lastResponse.consignment);
                ShowScanSucess("Arrived Into Depot"); 
            }
        }

        void ShowConsignmentDetails(DTOConsignment cn)
        {
            _lastScannedCn = cn;
            ShowCnFields();
            _cnField.Text = cn.number;
            // Shows the item number as it is, with no special case for zero or negatives.
            _itemField.Text = cn.itemNumber.ToString();
            _senderName.Text = cn.senderName;
            _senderAddress.Text = cn.senderAddressShort;
            _receiverName.Text = cn.receiverName;
            _receiverAddress.Text = cn.receiverAddressShort;
            if (HelperFunctions.IsLandscape(this))
            {
                HelperFunctions.ResizeFontIfTextTooLong(_senderAddress, _cnToLabel);
                HelperFunctions.ResizeFontIfTextTooLong(_receiverAddress);
            }
        }

        void ShowCnFields()
        {
            _cnField.Visibility = ViewStates.Visible;
            _cnLabel.Visibility = ViewStates.Visible;
            _itemField.Visibility = ViewStates.Visible;
            _itemLabel.Visibility = ViewStates.Visible;
            _cnFromLabel.Visibility = ViewStates.Visible;
            _senderName.Visibility = ViewStates.Visible;
            _senderAddress.Visibility = ViewStates.Visible;
            _cnToLabel.Visibility = ViewStates.Visible;
            _receiverName.Visibility = ViewStates.Visible;
            _receiverAddress.Visibility = ViewStates.Visible;
            // Prompts for either a destination or a new freight label. Both are sent with the
            // remembered license as freightLP while a consignment is remembered.
            _barcodeEntry.Hint = "Scan Location or Next Freight Label";
        }
    }

}
