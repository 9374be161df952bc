/*
 * Looks up where a scanned consignment note is stored: each barcode submitted through the base
 * scanning class is sent to RequestConnotesLocations, and the returned item locations are listed
 * under the connote number. QueryBarcode hands the work to QueryServerAsync on the UI thread,
 * which hides earlier results, disables the scanner and shows a searching dialog before the call.
 * HandleQueryResponse then fills the list or shows an error and re-enables the scanner. An
 * exception instead goes to HelperFunctions.HandleQueryException, and the scanner comes back
 * through OkDialogButtonClick.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    /// <summary>
    /// Operator scans the connote number to obtain the Dock Locations it should be found at.
    /// </summary>
    [Activity(Label = "ConnoteSearchActivity", Theme = "@style/ActivityTheme")]
    public class ConnoteSearchActivity : ScanEntryActivityBase
    {
        private ImageButton _clearButton;
        private TextView _dockLocationLabel;
        private TextView _connoteName;
        private View _separator;
        private ListView _listView;

        /// <summary>
        /// Icon and colour applied to the response views; they start at the success values and
        /// ShowResponseError switches them to the error ones.
        /// </summary>
        private int _responseImageId = Resource.Mipmap.success_icon;
        private int _responseTextColorId = Resource.Color.smartscan_ink_green;

        private ImageView _responseImage;
        private TextView _responseText;

        protected override void OnCreate(Bundle savedInstanceState)
        {          
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dockLocationsLayout);

            InitialiseControls();
            InitialiseAbstract(savedInstanceState, QueryBarcode);         
            ClearDisplay();
        }

        /// <summary>
        /// Add the controls to global variables on the parent screen from the UI components previously populated.
        /// </summary>
        private void InitialiseControls()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            // Clear resets the whole display, not just the entry text.
            _clearButton.Click += (sender, e) => { ClearDisplay(); };

            _dockLocationLabel = FindViewById<TextView>(Resource.Id.dockLocationsLabel);
            _dockLocationLabel.Visibility = ViewStates.Invisible;

            _connoteName = FindViewById<TextView>(Resource.Id.connoteName);
            _connoteName.Visibility = ViewStates.Invisible;

            _separator = FindViewById<View>(Resource.Id.listSeparator);
            _separator.Visibility = ViewStates.Invisible;

            _listView = FindViewById<ListView>(Resource.Id.dockLocationList);
            _listView.FastScrollEnabled = true;
            // The list starts Gone, taking no space, until a successful lookup makes it visible.
            _listView.Visibility = ViewStates.Gone;

            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Reports Ok to the caller and finishes with the forward transition, without calling the
        /// base implementation.
        /// </summary>
        public override void OnBackPressed()
        {
            SetResult(Result.Ok);
            Finish();
            OverridePendingTransition(Resource.Animation.activity_next_in, Resource.Animation.activity_next_out);
        }

        /// <summary>
        /// 1.Hides the dock locations, clears the barcode entry and sets visibility to Gone for list view and Response controls
        /// 2.Sets layout parameters for Dock location label to add RelativeLayout rule for barcode Entry Id
        /// </summary>
        private void ClearDisplay()
        {
            DisplayDockLocations(false);
            _barcodeEntry.Text = "";
            _listView.Visibility = ViewStates.Gone;
            _responseImage.Visibility = ViewStates.Gone;
            _responseText.Visibility = ViewStates.Gone;

            // Anchors the dock location label under the scan entry again, since an error places it
            // under the response text.
            var layoutParams = (RelativeLayout.LayoutParams)_dockLocationLabel.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _barcodeEntry.Id);
        }

        /// <summary>
        /// 1.Runs the async query server on the main thread with the entry code
        /// </summary>
        private void QueryBarcode()
        {
            // The entry text is read when the posted action runs, not when QueryBarcode is called.
            RunOnUiThread(async () => { await QueryServerAsync(_barcodeEntry.Text); });
        }

        private async Task QueryServerAsync(string scannedBarcode)
        {
            // Earlier results and messages are hidden before the request so they are not mixed
            // with the new reply.
            DisplayDockLocations(false);
            HideSoftInput();
            DisableScanner();
            ShowSearchingDialog();

            try
            {
                var rest = new RestServiceFunctions();
                var response = await rest.RequestConnotesLocations(scannedBarcode);
                HandleQueryResponse(response, rest, scannedBarcode);
            }
            catch (Exception ex)
            {
                HandleQueryException(ex, "QueryServer", scannedBarcode);
            }
        }

        private void HandleQueryException(Exception ex, string function, string queryValue)
        {
            PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

            var callFunction = $"{nameof(ConnoteSearchActivity)}.{function} Value:[{queryValue}]";

            DismissSearchDialog();

            HelperFunctions.HandleQueryException(ex, callFunction, OkDialogButtonClick, this);
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Re-enables the built-in scanner each time the screen returns to the foreground; the
            // call is not awaited.
            if (HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.EnableScannerAsync("ConnoteSearchActivity");
            }
        }

        /// <summary>
        /// The checks sit in a local function so that each early return still reaches EnableScanner
        /// below. A null reply clears the entry and shows the last REST response code and reason;
        /// an errMsg keeps the entered barcode; a good reply lists response.itemLocnList under the
        /// searched barcode.
        /// </summary>
        private void HandleQueryResponse(DTOConnoteSearch response, RestServiceFunctions rest, string barcode)
        {
            void EvaluateResponse()
            {
                if (response == null)
                {
                    _barcodeEntry.Text = string.Empty;
                    DismissSearchDialog();

                    PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

                    var resp = $"Relocate Item:{barcode} Error - RESEPOSNE IS NULL";
                    DebugLogWriter.Instance.WriteLog(resp);

                    ShowResponseError(
                        $"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}");
                    return;
                }

                // Any non-null errMsg counts as an error here, even an empty one.
                if (response.errMsg != null)
                {
                    DismissSearchDialog();
                    ShowResponseError(response.errMsg);
                    return;
                }

                _barcodeEntry.Text = string.Empty;
                DismissSearchDialog();

                DisplayDockLocations(true);
                _connoteName.Text = barcode;
                _listView.Adapter = new ConnoteSearchAdapter(this, response.itemLocnList);

            }

            EvaluateResponse();
            
            EnableScanner();
        }

        /// <summary>
        /// True shows the list, labels and separator with the label below the entry; false hides
        /// them together with any response message, using Invisible so the views keep their space.
        /// </summary>
        private void DisplayDockLocations(bool setVisible)
        {
            if (setVisible)
            {
                _listView.Visibility = ViewStates.Visible;
                _dockLocationLabel.Visibility = ViewStates.Visible;
                _separator.Visibility = ViewStates.Visible;
                _connoteName.Visibility = ViewStates.Visible;

                var layout = (RelativeLayout.LayoutParams)_dockLocationLabel.LayoutParameters;
                layout.AddRule(LayoutRules.Below, _barcodeEntry.Id);
            }
            else
            {
                _listView.Visibility = ViewStates.Invisible;
                _dockLocationLabel.Visibility = ViewStates.Invisible;
                _separator.Visibility = ViewStates.Invisible;
                _connoteName.Visibility = ViewStates.Invisible;
                _responseText.Visibility = ViewStates.Invisible;
                _responseImage.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Shows the message in red with the error icon and moves the dock location label below the
        /// response text, so the message sits between the entry and the list.
        /// </summary>
        private void ShowResponseError(string errorText)
        {
            PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

            _responseText.Visibility = ViewStates.Visible;
            _responseText.Text = errorText;
            _responseImage.Visibility = ViewStates.Visible;

            _responseImageId = Resource.Mipmap.error_icon;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.smartscan_ink_red;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);

            var layout = (RelativeLayout.LayoutParams)_dockLocationLabel.LayoutParameters;
            layout.AddRule(LayoutRules.Below, _responseText.Id);
        }
    }
}
