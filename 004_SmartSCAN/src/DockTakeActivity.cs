/*
 * Drives a two-scan dock take on an Android screen. The first scan is only stored in
 * _freightBarcode and shown. The second scan is sent with that stored label to
 * RestServiceFunctions.DocktakeConsignment. HandleDockTakeResponse shows an error or the
 * consignment, then clears _freightBarcode so the next scan starts over. A successful reply also
 * starts a one-shot 5-second timer that blanks the screen on the UI thread. Each new scan first
 * cancels any pending timer so an old result cannot wipe a new one.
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
    [Activity(Label = "DockTakeActivity", Theme = "@style/ActivityTheme")]
    public class DockTakeActivity : ScanEntryActivityBase
    {
        ImageButton _clearButton;
        RelativeLayout _labelLayout;
        TextView _freightLabel;
        TextView _freightLabelValue;
        RelativeLayout _cnLayout;
        TextView _cnField;
        TextView _itemField;
        TextView _itemLabel;
        TextView _totalQtyField;
        TextView _senderName;
        TextView _senderAddress;
        TextView _receiverName;
        TextView _receiverAddress;
        TextView _responseText;
        ImageView _responseImage;
        /// <summary>
        /// One-shot screen-clear timer; null whenever no clear is pending, so every cancel site
        /// checks for null first.
        /// </summary>
        Timer _timer;
        TimerCallback _timerDelegate;
        Database _db;
        /// <summary>
        /// Stage marker: empty or whitespace means the next scan is a freight label, otherwise it
        /// holds that label until the second scan's reply is handled.
        /// </summary>
        string _freightBarcode = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.dock_take);
            _db = Database.Instance;

            // Views must be looked up before the reset calls below, because those calls write to
            // them.
            CreateControlObjects();

            // Registers QueryBarcode as the handler the base class calls for a scanned or entered
            // barcode.
            InitialiseAbstract(savedInstanceState, QueryBarcode);

            ResetFreightLabelDetails();
            ResetConsignmentDetails();
            HideResponse();
            // StartScreenClearTimer passes this delegate to every timer it creates, so it must be
            // set before the first successful reply.
            _timerDelegate = new TimerCallback(OnTimerTick);
        }

        void CreateControlObjects()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.clear_button);
            // Only empties the entry text; a stored freight label is kept, so the screen stays in
            // the second stage.
            _clearButton.Click += (s, e) => { _barcodeEntry.Text = ""; };

            _labelLayout = FindViewById<RelativeLayout>(Resource.Id.freight_label_layout);
            _freightLabel = FindViewById<TextView>(Resource.Id.freight_label_label);
            _freightLabelValue = FindViewById<TextView>(Resource.Id.freight_label_value);
            _cnLayout = FindViewById<RelativeLayout>(Resource.Id.cn_layout);
            _cnField = FindViewById<TextView>(Resource.Id.cn_field);
            _itemField = FindViewById<TextView>(Resource.Id.item_field);
            _itemLabel = FindViewById<TextView>(Resource.Id.item_label);
            _totalQtyField = FindViewById<TextView>(Resource.Id.total_qty_field);
            _senderName = FindViewById<TextView>(Resource.Id.sender_name);
            _senderAddress = FindViewById<TextView>(Resource.Id.sender_address);
            _receiverName = FindViewById<TextView>(Resource.Id.receiver_name);
            _receiverAddress = FindViewById<TextView>(Resource.Id.receiver_address);
            _responseImage = FindViewById<ImageView>(Resource.Id.response_image);
            _responseText = FindViewById<TextView>(Resource.Id.response_text);
        }

        void ResetScreen()
        {
            // Cleared first so that ResetConsignmentDetails picks the freight-label hint.
            _freightBarcode = "";
            HideResponse();
            ResetFreightLabelDetails();
            ResetConsignmentDetails();
            _barcodeEntry.Hint = "Scan Freight Label";
        }

        void ResetFreightLabelDetails()
        {
            _freightLabelValue.Text = "";
            _freightLabel.Text = "Freight Label: ";
            // Invisible rather than Gone, so the block keeps its space in the layout.
            _labelLayout.Visibility = ViewStates.Invisible;
        }

        void ResetConsignmentDetails()
        {
            _cnField.Text = "";
            _itemField.Text = "";
            _totalQtyField.Text = "";
            _senderName.Text = "";
            _senderAddress.Text = "";
            _receiverName.Text = "";
            _receiverAddress.Text = "";
            // Chooses the hint by stage, e.g. with _freightBarcode "ABC" stored the prompt is
            // "Scan Dock Location".
            _barcodeEntry.Hint = String.IsNullOrWhiteSpace(_freightBarcode) ? "Scan Freight Label" : "Scan Dock Location";
            _cnLayout.Visibility = ViewStates.Invisible;
        }

        public void HideResponse()
        {
            _responseText.Text = "";
            _responseImage.Visibility = ViewStates.Invisible;
            _responseText.Visibility = ViewStates.Invisible;
        }

        public override void OnBackPressed()
        {
            // In the first stage Back leaves for HomeActivity on a fresh task; in the second stage
            // it only drops the stored label and stays on this screen.
            if (String.IsNullOrWhiteSpace(_freightBarcode))
            {
                var intent = new Intent(this, typeof(HomeActivity));
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
                OverridePendingTransition(Resource.Animation.anim_enter_from_right, Resource.Animation.anim_exit_to_left_short);
            }
            else
            {
                ResetScreen();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // A due-time and period of -1 (Timeout.Infinite) stop the timer before disposal, so it
            // cannot fire after the activity is destroyed.
            if (_timer != null)
            {
                _timer.Change(-1, -1);
                _timer.Dispose();
            }
            _timerDelegate = null;
        }

        /// <summary>
        /// Plays the error tone and shows a red crossmark message. The message is placed below the
        /// lowest visible block: the consignment layout first, then the label layout, otherwise the
        /// barcode entry.
        /// </summary>
        void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error_tone);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Drawable.err_crossmark_small);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.error_red);
            if (_cnLayout.Visibility == ViewStates.Visible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
            else if (_labelLayout.Visibility == ViewStates.Visible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _labelLayout.Id);
            }
            else
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, Resource.Id.barcode_entry_mw);
            }
        }

        /// <summary>
        /// Same placement logic as ShowResponseError, but with the good tone, a checkmark and blue
        /// text.
        /// </summary>
        void ShowScanSucess(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.good_tone);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Drawable.checkmark_small);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.smartsorter_blue);
            if (_cnLayout.Visibility == ViewStates.Visible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _cnLayout.Id);
            }
            else if (_labelLayout.Visibility == ViewStates.Visible)
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, _labelLayout.Id);
            }
            else
            {
                var p = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                p.AddRule(LayoutRules.Below, Resource.Id.barcode_entry_mw);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, as System.Threading.Timer callbacks do. The timer is torn
        /// down there, while the view resets are marshalled to the UI thread with RunOnUiThread.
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
                ResetFreightLabelDetails();
                ResetConsignmentDetails();
                HideResponse();
            });
            
        }

        /// <summary>
        /// Handles both stages. With no stored label, the barcode is stored locally and no server
        /// call is made. Otherwise the stored label and this barcode go to the server together.
        /// Exceptions are caught here because an async void method has no caller to receive them.
        /// </summary>
        async void QueryBarcode()
        {
            string barcode = _barcodeEntry.Text;
            DebugLogWriter.Instance.WriteLog(String.Format("DockTakeActivity.QueryBarcode - [{0}]",barcode)); 
            try
            {
                // Cancels a pending screen clear so it cannot blank the details of this new scan.
                if (_timer != null)
                {
                    _timer.Change(-1, -1);
                    _timer.Dispose();
                    _timer = null;
                }

                HideResponse();
                HideSoftInput();
                ResetConsignmentDetails();
                if (String.IsNullOrWhiteSpace(_freightBarcode))
                {
                    _freightBarcode = barcode;
                    _barcodeEntry.Hint = "Scan Dock Location";
                    _barcodeEntry.Text = "";
                    ShowScannedLabel(barcode);
                    EnableScanner();
                    return;
                }
                
                ShowSearchingDialog();

                RestServiceFunctions rest = new RestServiceFunctions();
                // The stored label is the first argument and the current scan, a dock location, is
                // the second.
                var response = await rest.DocktakeConsignment(_freightBarcode, barcode);
                HandleDockTakeResponse(rest, barcode, response);
                EnableScanner();

            }
            catch (Exception ex)
            {
                HandleQueryBarcodeException(ex, barcode);
            }
        }

        void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Re-enables scanning only when the dialog's OK button is pressed, through
        /// OkDialogButtonClick. _freightBarcode is left as it is, so a retry reuses the stored
        /// label.
        /// </summary>
        void HandleQueryBarcodeException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error_tone);

            string source = String.Format("DockTakeActivity.QueryBarcode [{0}]", barcode);
            DismissSearchDialog(); 
            HelperFunctions.HandleQueryException(ex, source, OkDialogButtonClick, this);
            _barcodeEntry.Text = "";
        }

        /// <summary>
        /// Checks run in order: null reply, server error text, the linkToCons flag, then a
        /// consignment. The first three and the success path all return to the first stage. If none
        /// of them matches, nothing is shown and the stored label is kept.
        /// </summary>
        void HandleDockTakeResponse(RestServiceFunctions rest, string barcode, DTOQueryConnoteResponse response)
        {
            _barcodeEntry.Text = "";
            DismissSearchDialog();
            if (response == null)
            {
                string ErrSource = String.Format("DockTake Scan Error:{0} - RESEPOSNE IS NULL", barcode);
                DebugLogWriter.Instance.WriteLog(ErrSource);
                string lastErrorCode = "";
                string lastErrorReason = "";
                // Fills lastErrorReason from the RestServiceFunctions instance, through ref, to
                // give a message for the empty reply.
                HelperFunctions.HandleNullRestResponse(rest, ref lastErrorCode, ref lastErrorReason);
                ShowResponseError(lastErrorReason);
                EnableScanner();
                _barcodeEntry.Hint = "Scan Freight Label";
                _freightBarcode = "";
                return;
            }
            else if(!String.IsNullOrWhiteSpace(response.errMsg))
            {
                DebugLogWriter.Instance.WriteLog(String.Format("DockTake.Response - Barcode:{0} - errMsg:{1}", barcode, response.errMsg));
                ShowResponseError(response.errMsg);
                _barcodeEntry.Hint = "Scan Freight Label";
                _freightBarcode = "";
                return;
            }
            else if (response.linkToCons == true)
            {
                ShowResponseError("LPN Scanned but not linked to a consignment.");
                _barcodeEntry.Hint = "Scan Freight Label";
                _freightBarcode = "";
                return;
            }
            else if(response.cn != null)
            {
                // Must run before _freightBarcode is cleared below, because the LP branch of
                // ShowConsignmentDetails displays that stored label.
                ShowConsignmentDetails(response, response.cn);
                ShowScanSucess(response.dockTakeMsg);
                _barcodeEntry.Hint = "Scan Freight Label";
                _freightBarcode = "";
                StartScreenClearTimer();
            }
        }

        void StartScreenClearTimer()
        {
           // A due time of 5000 ms with an infinite period makes the timer fire exactly once.
           _timer = new Timer(_timerDelegate, null, 5000, Timeout.Infinite);
        }

        void ShowScannedLabel(string barcode)
        {
            // The caption reads "LPN: " for a barcode that HelperFunctions recognises as an LPN
            // prefix or SSCC, and "Freight Label: " for any other.
            if (HelperFunctions.IsValidLPNPrefix(barcode) || HelperFunctions.IsSSCCBarcode(barcode))
            {
                _freightLabel.Text = "LPN: ";
            }
            else
            {
                _freightLabel.Text = "Freight Label: ";
            }
            _freightLabelValue.Text = barcode;
            _labelLayout.Visibility = ViewStates.Visible;
        }

        void ShowConsignmentDetails(DTOQueryConnoteResponse response, DTOConsignment cn)
        {
            _cnLayout.Visibility = ViewStates.Visible;
            _cnField.Text = cn.number;
            if (response.isLP)
            {
                _itemLabel.Text = "LP:";
                _itemField.Text = _freightBarcode;
            }
            else
            {
                _itemLabel.Text = "Item#:";
                // Non-positive item numbers show "N/A", e.g. 0 gives "N/A" and 3 gives "3".
                _itemField.Text = cn.itemNumber <= 0 ? "N/A" : cn.itemNumber.ToString();
            }
            _senderName.Text = cn.senderName;
            _senderAddress.Text = cn.senderAddressShort;
            _receiverName.Text = cn.receiverName;
            _receiverAddress.Text = cn.receiverAddressShort;
            // In landscape the address fonts may be shrunk to fit; the sender address is sized
            // along with the "to" label.
            if (HelperFunctions.IsLandscape(this))
            {
                var toLabel = FindViewById<TextView>(Resource.Id.cn_to_label);
                HelperFunctions.ResizeFontIfTextTooLong(_senderAddress, toLabel);
                HelperFunctions.ResizeFontIfTextTooLong(_receiverAddress);
            }
            // "n0" formats with group separators and no decimals, e.g. 1234 becomes "1,234" in an
            // English culture.
            _totalQtyField.Text = cn.totalQty.ToString("n0");
        }
    }
}
