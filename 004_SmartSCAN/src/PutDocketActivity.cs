/*
 * Drives the scanning screen for putting away stock received on one docket. Each scan is
 * classified as a GS1-128 label, a legacy label, an SSCC or a plain licence plate or product code,
 * and is sent to the server to find the matching put product or a list of candidate stock. Once a
 * put product is displayed, the next scan is treated as a storage bin: captured serial, SSCC and
 * handling unit are patched onto the docket item, which is then allocated and confirmed through
 * the docket API service. The hosting tabbed activity hands over the docket and debtor settings,
 * and sub-activities are started through it, with public entry points taking their results back
 * in. State carried between scans is the current product, the last server response, the scanned
 * SSCC, the captured serial and the selected location barcode, and the reset methods clear the
 * view and that state between items.
 */
using Android.App;
using Android.Widget;
using System;
using Android.OS;
using Android.Views;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.WMS;
using Obdero.WebAPI.DTO.SmartSCAN.WMS;
using System.Linq;
using Android.Content;
using Android.Graphics;
using System.Threading.Tasks;
using Java.Util;
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations;
using System.Timers;
using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Services.Api.Dockets;

namespace SmartSCAN
{
    /// <summary>
    /// Proceedure for licence plate scan:
    /// - Search incoming docket line items for matching licence plate. Only checks license plate at this stage since SSCC may be needed to search for one
    ///   - If found: Search current WMS stock for docket item line with matching license plate
    ///     - If found: Show put info and prompt for SSCC if Item is an SSCC item and SSCC wasn't scanned
    ///     - If not found: Display error, must be for another customer
    ///   - If not found: Search WMS stock for license plate or SSCC (if scanned, scanned code should be in sscc field), match put stock ID to what is expected on docket
    ///     - If found: Show put info and prompt for SSCC if Item is an SSCC item and SSCC wasn't scanned
    ///     - If not found: Display error, must be for another customer, or no pick requested
    /// </summary>
    [Activity(Label = "PutDocketActivity", Theme = "@style/ActivityTheme")]
    public class PutDocketActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// Its left and right padding are subtracted when measuring whether the docket instructions
        /// fit on one line.
        /// </summary>
        private RelativeLayout _framingLayout;
        private ImageButton _clearButton;

        private RelativeLayout _instructionsLayout;
        private TextView _instructions;
        private TextView _instructionsPrompt;
        /// <summary>
        /// Holds the prompt's text as loaded from the layout, so OnInstructionsClick can rebuild
        /// the prompt with or without the "(Click to show)" suffix rather than appending to
        /// whatever is shown.
        /// </summary>
        private string _instructionsPromptText = string.Empty;
        /// <summary>
        /// Starts false and is flipped on every tap of the prompt or of the instructions body.
        /// </summary>
        private bool _instructionsExpanded;
        private string _clickToShow = "(Click to show)";

        private TextView _scannedSSCCLabel;
        private TextView _scannedSSCCText;
        private View _separatorTop;

        private TextView _prefLocationLabel;
        private TextView _prefLocationText;

        private TextView _productLabel;
        private TextView _productCodeText;
        private TextView _productDescText;

        private TextView _allocLabel;
        private TextView _allocText;

        private TextView _quantityLabel;
        private TextView _quantityText;

        private TextView _licenceLabel;
        private TextView _licenceText;

        private TextView _customerLabel;
        private TextView _customerText;

        private TextView _batchLabel;
        private TextView _batchText;

        private TextView _serialLabel;
        private TextView _serialText;

        private TextView _ssccLabel;
        private TextView _ssccText;

        private TextView _gtinLabel;
        private TextView _gtinText;

        private TextView _expiryLabel;
        private TextView _expiryText;

        private TextView _attributeLabel;
        private TextView _attributeValue;

        private TextView _UNCodeLabel;
        private TextView _UNCodeValue;

        private TextView _PutInstructionsLabel;
        private TextView _PutInstructionsValue;

        private TextView _responseText;
        private ImageView _responseImage;

        private TextView _handlingUnitLabel;
        private EditText _handlingUnit;
        
        private ImageView _quarantinedIcon;

        /// <summary>
        /// Id of the lowest visible detail field. It starts at the expiry date label and is moved
        /// down by IdentifyAndSetLastFieldID when optional rows below it are visible.
        /// </summary>
        private int _lastFieldId = Resource.Id.expiryDateLabel;

        private string _docketNumber;
        private int _docketId;
        /// <summary>
        /// Read from the EnableSSCC intent extra. When true, a GS1-128 scan with a GTIN opens the
        /// GS1 screen; when false, GS1 parsing is used to recognise legacy labels instead.
        /// </summary>
        private bool _enableSSCC;
        /// <summary>
        /// SSCC attached to the current item. It is sent with amend queries and passed as the
        /// captured SSCC when a bin is confirmed. It is reset to empty rather than null so it can
        /// go straight into the text view.
        /// </summary>
        private string _scannedSSCC = "";
        /// <summary>
        /// Storage bin barcode set through SetSelectedLocationBarcode. While it is set, rescanning
        /// the current item's licence plate or product code confirms the put into this bin.
        /// </summary>
        private string _selectedLocationBarcode;
        /// <summary>
        /// Serial returned by inwards serial capture. It is patched onto the docket item on the
        /// next bin scan, then cleared in QueryServerAsync's finally block.
        /// </summary>
        private string _capturedSerial;

        /// <summary>
        /// Set by InitialiseDocket and replaced by a fresh server copy after each successful
        /// confirmation. Its products and child items are searched for licence plates, GTINs and
        /// allocations.
        /// </summary>
        private DTOPutDocket _docket;
        private IDebtorWmsSettings _debtorSettings;
        /// <summary>
        /// Most recent server answer to a put query. HandlePutLicenceResponseAsync reads it from
        /// this field rather than from a parameter, so every caller assigns it first.
        /// </summary>
        private DTOQueryPutLicenseResponse _lastResponse;

        /// <summary>
        /// Non-null while a put product is displayed. This switches QueryServerAsync from looking
        /// items up to treating scans as storage bins.
        /// </summary>
        private DTOPutProduct _currentProduct;
        
        private HandlingUnitAdapter _handlingUnitAdapter;
        /// <summary>
        /// One-shot delay before returning home after a completed docket; OnCreate turns AutoReset
        /// off so it fires only once.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer(5000);

        /// <summary>
        /// Created in OnCreate and disposed at the end of OnDestroy. The docket API service below
        /// is resolved from it, so it must not be used after disposal.
        /// </summary>
        private IServiceScope _scope;
        private IDocketService _docketApiService;

        /// <summary>
        /// Raised by ClearSelectedLocation when asked, telling listeners that the chosen storage
        /// bin no longer applies.
        /// </summary>
        public event EventHandler LocationUnlockedEvent;
        /// <summary>
        /// Reports whether any handler is attached to the unlock event.
        /// </summary>
        public bool LocationUnLockedEventHandlerInitialised
        {
            get { return LocationUnlockedEvent != null; }
        }

        private void OnLocationUnlockedEvent()
        {
            LocationUnlockedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raised when a displayed put product's licence plate is on no child item of the loaded
        /// docket, so a listener can load a newer docket.
        /// </summary>
        public event EventHandler DocketReloadRequired;
        public bool DocketReloadRequiredEventHandlerInitialised
        {
            get { return DocketReloadRequired != null; }
        }

        private void OnDocketReloadRequired()
        {
            DocketReloadRequired?.Invoke(this, new EventArgs());
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_put_docket);

            _scope = Startup.CreateScope();
            _docketApiService = _scope.ServiceProvider.GetRequiredService<IDocketService>();

            // The timer's handler is attached once here; ReturnToHomeScreen only enables it.
            _timer.Elapsed += (TimerElapsed);
            _timer.AutoReset = false;

            // Views must be looked up before the reset calls below, which set their text and
            // visibility. QueryBarcodeAsync is handed to the base setup as the handler for scanned
            // input.
            CreateControlObjects();
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);
            ResetScanDetails();
            ResetScannedSSCC();

            // Kept hidden until ShowScrollView reveals it after its delay, so the blank detail
            // area is not drawn during loading.
            FindViewById<ScrollView>(Resource.Id.scrollView).Visibility = ViewStates.Gone;
            
            // Docket identity comes from the starting intent. Missing extras give null, 0 and
            // false, and false turns off the GS1 GTIN route.
            _docketNumber = Intent.GetStringExtra("DocketNumber");
            _docketId = Intent.GetIntExtra("DocketId", 0);
            _enableSSCC = Intent.GetBooleanExtra("EnableSSCC", false);

            // When hosted inside a parent activity the local title is hidden; when run standalone
            // it names the docket and the open is logged.
            if (Parent != null)
            {
                FindViewById<TextView>(Resource.Id.textViewTitle).Visibility = ViewStates.Gone;
            }
            else
            {
                DebugLogWriter.Instance.WriteLog(string.Format("PutDocket.OnCreate - DktNum:{0}", _docketNumber));
                FindViewById<TextView>(Resource.Id.textViewTitle).Text = "Put Docket - " + _docketNumber;
            }

        }

        private void ShowScrollView()
        {
            // At this stage, the activity will be clean - no pick details to display.
            // Setting up a long running thread to display the fact that everything in this activity is blank/empty
            // would seem like a good idea but because of the previous activity (which will get garbage collected
            // between it and this activity being loaded) it's actually causing several seconds delay to the loading
            // of the activity before this thread is even able to start.
            // Instead, I'm adding a new thread which waits for a small delay and then restores the visibility of the
            // scroll view so that the changes are seen after the activity is fully loaded.
            Task.Run(() =>
            {
                // Runs on every response display as well as on load; calling it while the view is
                // already visible just sets Visible again after the delay.
                System.Threading.Thread.Sleep(500);
                // View changes must happen on the UI thread, so the visibility change is posted
                // back from the background task.
                RunOnUiThread(() =>
                {
                    FindViewById<ScrollView>(Resource.Id.scrollView).Visibility = ViewStates.Visible;
                });
            });
        }

        /// <summary>
        /// Used when the docket's status is not New. It hides the entry, the clear button and the
        /// separator and stops the scanner, so no put can be started, then shows the status as an
        /// error.
        /// </summary>
        private void DisplayDocketNotNew()
        {
            _barcodeEntry.Visibility = ViewStates.Gone;
            _clearButton.Visibility = ViewStates.Gone;
            FindViewById<View>(Resource.Id.separatorTop).Visibility = ViewStates.Gone;

            DisableScanner();

            ShowResponseError("Docket is " +_docket.Status.ToString());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            DebugLogWriter.Instance.WriteLog("PutDocketActivity.OnDestroy START");

            // Base-class teardown runs before the local adapter, timer and shared data are
            // released.
            this.DestoryAbstract();

            if (_handlingUnitAdapter != null)
            {
                _handlingUnitAdapter.Dispose();
                _handlingUnitAdapter = null;
            }

            if (_timer != null)
            {
                _timer.Dispose();
            }

            // Database is a shared singleton. The GS1 application identifiers and the stock list
            // this screen placed there are cleared and nulled, so the next screen does not pick
            // them up.
            Database database = Database.Instance;

            if (database.AiValues != null)
            {
                database.AiValues.Clear();
                database.AiValues = null;
            }

            if (database.SubstituteJobDetails != null)
            {
                database.SubstituteJobDetails.Clear();
                database.SubstituteJobDetails = null;
            }

            // The selected pick job is cleared too, and the close is logged to the server.
            database.SelectedPickJob = null;

            var rest = new RestServiceFunctions();
            rest.LogInformation("Put Docket Closed - Dkt#:" + _docketNumber, false);

            // Disposing the scope releases the docket API service; no scoped service is used after
            // this point.
            _scope.Dispose();
        }

        private void CreateControlObjects()
        {
            _framingLayout = FindViewById<RelativeLayout>(Resource.Id.framingLayout);
            _clearButton = FindViewById<ImageButton>(Resource.Id.btnClear);

            // The clear button only empties the entry text. It leaves the current product, scanned
            // SSCC and selected location untouched.
            _clearButton.Click += (delegate {
                _barcodeEntry.Text = "";
            });

            _scannedSSCCLabel = FindViewById<TextView>(Resource.Id.scannedSSCCLabel);
            _scannedSSCCText = FindViewById<TextView>(Resource.Id.scannedSSCCText);

            _separatorTop = FindViewById<View>(Resource.Id.separatorTop);

            _prefLocationLabel = FindViewById<TextView>(Resource.Id.prefLocationLabel);
            _prefLocationText = FindViewById<TextView>(Resource.Id.prefLocationText);

            _productLabel = FindViewById<TextView>(Resource.Id.productLabel);
            _productCodeText = FindViewById<TextView>(Resource.Id.productCodeText);
            _productDescText = FindViewById<TextView>(Resource.Id.productDescText);

            _quantityLabel = FindViewById<TextView>(Resource.Id.quantityLabel);
            _quantityText = FindViewById<TextView>(Resource.Id.quantityText);

            _allocLabel = FindViewById<TextView>(Resource.Id.allocationLabel);
            _allocText = FindViewById<TextView>(Resource.Id.allocationText);

            _licenceLabel = FindViewById<TextView>(Resource.Id.licenceLabel);
            _licenceText = FindViewById<TextView>(Resource.Id.licenceText);

            _customerLabel = FindViewById<TextView>(Resource.Id.customerLabel);
            _customerText = FindViewById<TextView>(Resource.Id.customerText);

            _batchLabel = FindViewById<TextView>(Resource.Id.batchLabel);
            _batchText = FindViewById<TextView>(Resource.Id.batchText);

            _serialLabel = FindViewById<TextView>(Resource.Id.serialLabel);
            _serialText = FindViewById<TextView>(Resource.Id.serialText);

            _ssccLabel = FindViewById<TextView>(Resource.Id.ssccLabel);
            _ssccText = FindViewById<TextView>(Resource.Id.ssccText);

            _gtinLabel = FindViewById<TextView>(Resource.Id.gtinLabel);
            _gtinText = FindViewById<TextView>(Resource.Id.gtinText);

            _expiryLabel = FindViewById<TextView>(Resource.Id.expiryDateLabel);
            _expiryText = FindViewById<TextView>(Resource.Id.expiryDateText);

            _attributeLabel = FindViewById<TextView>(Resource.Id.AttributeTextLabel);
            _attributeValue = FindViewById<TextView>(Resource.Id.AttributeTextValue);

            _UNCodeLabel = FindViewById<TextView>(Resource.Id.UNCodeTextLabel);
            _UNCodeValue = FindViewById<TextView>(Resource.Id.UNCodeTextValue);

            _responseImage = FindViewById<ImageView>(Resource.Id.responseImageView);
            // The response area starts hidden and appears only through ShowResponseError or a
            // successful confirmation.
            _responseImage.Visibility = ViewStates.Gone;
            _responseText = FindViewById<TextView>(Resource.Id.responseTextView);
            _responseText.Visibility = ViewStates.Gone;

            _handlingUnitLabel = FindViewById<TextView>(Resource.Id.handlingUnitLabel);
            _handlingUnit = FindViewById<EditText>(Resource.Id.handlingUnit);
            
            // The handling unit field acts as a picker: a tap opens a dialog listing the adapter
            // built in CreateHandlingUnitAdapter.
            _handlingUnit.Click += OnHandlingUnitClick;


            _PutInstructionsLabel = FindViewById<TextView>(Resource.Id.PutInstructionsLabel);
            _PutInstructionsValue = FindViewById<TextView>(Resource.Id.PutInstructionsValue);

            _quarantinedIcon = FindViewById<ImageView>(Resource.Id.quarantinedIcon);

            LoadInstructionsLayout();
        }

        /// <summary>
        /// A new adapter is built for each displayed product, so entries from a previous item do
        /// not carry over.
        /// </summary>
        private void CreateHandlingUnitAdapter()
        {
            _handlingUnitAdapter = new HandlingUnitAdapter(this);
            
            _handlingUnit.Text = "";

            // With exactly one handling unit there is nothing to choose. Its name and id are
            // written into the product, and the field is locked and styled as plain text. For
            // example, a product offering a single unit gets that unit's id as HandlingUnitTypeId,
            // which is later sent in the docket item patch.
            if (_currentProduct.HandlingUnits.Count() == 1)
            {
                var item = _currentProduct.HandlingUnits.First();
                _handlingUnit.Text = item.Name;
                _currentProduct.HandlingUnitName = item.Name;
                _currentProduct.HandlingUnitTypeId = item.Id;
                _handlingUnit.SetBackgroundColor(Android.Graphics.Color.Transparent);
                _handlingUnit.Enabled = false;
                _handlingUnit.SetTextColor(Android.Graphics.Color.Black);
            }
            else
            {
                // With several units the user picks from the dialog. An id already set on the
                // product (greater than zero) pre-fills its name, so a returning amend keeps its
                // choice.
                _currentProduct.HandlingUnits.ForEach(DTOHandlingUnit =>
                {
                    _handlingUnitAdapter.AddHandlingUnit(DTOHandlingUnit);
                });

                if (_currentProduct.HandlingUnitTypeId > 0)
                {
                    _handlingUnit.Text = _currentProduct.HandlingUnitName;
                }
            }
        }

        /// <summary>
        /// A fresh dialog is built on each tap. The field is an EditText, so the soft keyboard is
        /// hidden before the list opens.
        /// </summary>
        private void OnHandlingUnitClick(object sender, System.EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Handling Unit Types");
            alert.SetAdapter(_handlingUnitAdapter, OnHandlingUnitDialogButtonClicked);

            HelperFunctions.HideSoftInput(this);

            Dialog d = alert.Create();
            d.Show();
        }

        private void OnHandlingUnitDialogButtonClicked(object sender, DialogClickEventArgs args)
        {
            // args.Which is the tapped row's position and indexes the adapter. The choice is
            // stored on both the field and the current product, so the next bin scan patches it
            // onto the docket item.
            DTOHandlingUnit DTOHandlingUnit = _handlingUnitAdapter[args.Which];

            _handlingUnit.Text = DTOHandlingUnit.Name;
            _currentProduct.HandlingUnitName = DTOHandlingUnit.Name;
            _currentProduct.HandlingUnitTypeId = DTOHandlingUnit.Id;
        }

        private void LoadInstructionsLayout()
        {
            // The prompt's layout text is captured before any suffix is added. Both the prompt and
            // the body toggle the instructions when tapped.
            _instructionsLayout = FindViewById<RelativeLayout>(Resource.Id.instructionsLayout);
            _instructionsPrompt = FindViewById<TextView>(Resource.Id.instructionsPrompt);
            _instructionsPromptText = _instructionsPrompt.Text;
            _instructionsPrompt.Click += OnInstructionsClick;

            _instructions = FindViewById<TextView>(Resource.Id.instructions);
            _instructions.Visibility = ViewStates.Gone;
            _instructions.Click += OnInstructionsClick;
        }


        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Docket number and id are saved under their field names alongside the base state.
            outState.PutString("_docketNumber", _docketNumber);
            outState.PutInt("_docketId", _docketId);
        }

        // This is called from PutDocketTabbedActivity when it has received this barcode from external source, eg 1D bouncer or phone camera
        public void BarcodeScannedFromElsewhere(string barcode)
        {
            // Posted to the UI thread because the entry and views are touched. The async lambda
            // runs without being awaited, so this method returns before the query completes.
            RunOnUiThread(async () =>
            {
                _barcodeEntry.Text = barcode;
                await QueryBarcodeAsync();
            });
        }

        private async Task QueryBarcodeAsync()
        {
            // The cast requires the host to be PutDocketTabbedActivity and throws otherwise. The
            // scanning tab is brought forward before any processing.
            var pdParent = (PutDocketTabbedActivity)Parent;

            pdParent.ShowScanningTab();

            // The entry's text is the scanned value for every route below.
            var barcode = _barcodeEntry.Text;

            var rest = new RestServiceFunctions();

            // For example, with bin barcode "B-01" selected and current licence plate "LP123",
            // scanning "LP123" sends "B-01" to QueryServerAsync. There the non-null current
            // product makes it the storage bin to confirm, unless a serial must still be captured.
            if (!string.IsNullOrWhiteSpace(_selectedLocationBarcode) && _currentProduct is not null
                && (_currentProduct.LicensePlateNumber == barcode || _currentProduct.ProductCode == barcode))
            {
                // Scanning the same license plate or product code again when a storage bin has already been selected indicates a
                // confirmation of the allocation and CONFIRMs the Docket Item.
                await QueryServerAsync(_selectedLocationBarcode);
                return;
            }

            // From here the scan is a fresh lookup. The previous response is hidden, the keyboard
            // closed and scanning paused while the searching dialog shows; each route below
            // re-enables scanning.
            rest.LogInformation("Put Docket Scan - Barcode:[" + barcode + "]", true);
            HideResponse();
            HideSoftInput();
            DisableScanner();
            ShowSearchingDialog();

            // One parse decides the route: a GTIN with SSCC enabled, a valid legacy label with
            // SSCC disabled, or anything else.
            GS1128BarcodeParser gs1 = new GS1128BarcodeParser(barcode);

            if (gs1.HasGTIN && _enableSSCC)
            {
                // The GS1 route leaves this screen. Any selected bin is released with the unlock
                // event, and the application identifiers are stored on the shared Database for the
                // GS1 screen.
                rest.LogInformation("Put Docket Scan - Dkt#:" + _docketNumber + " - Scanned Barcode [" + barcode + "] parsed as GS1128 with GTIN:" + gs1.GTIN, true);

                ClearSelectedLocation(true);

                Database.Instance.AiValues = gs1.AiValues;
                ResetScannedSSCC();

                Intent i = GS1128BarcodeActivity.CreateIntent(this, new[] { _docketNumber });
                // Started through the parent with request code 4, so the result is delivered to
                // the host rather than to this activity; the details here are reset meanwhile.
                Parent.StartActivityForResult(i, 4);
                OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);

                DismissSearchDialog();
                _barcodeEntry.Text = "";

                PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Ok_27292__soundbible_com__1_, false);
                ResetScanDetails();
            }
            else if (!_enableSSCC && gs1.IsValidLegacyLabel())
            {
                // Legacy labels are matched on the device against the docket's child items before
                // any server call, and any selected bin is released first.
                ClearSelectedLocation(true);
                await FindLegacyLabelLicensePlateAsync(gs1, barcode);
            }
            else
            {
                if (gs1.HasSSCC) barcode = gs1.SSCC; // If it's GS1128 but with no gtin, search based on SSCC

                // For example, a GS1-128 label carrying only an SSCC is queried by that SSCC
                // instead of the whole scanned string.
                await QueryServerAsync(barcode);
            }
        }

        /// <summary>
        /// Which path runs depends on _currentProduct. A null product means an item lookup. A
        /// serial-controlled inwards item with no serial and no child items starts serial capture.
        /// Anything else treats the scan as a storage bin. The finally block dismisses the dialog
        /// and re-enables the scanner on every exit, and after a bin attempt it clears the captured
        /// serial and SSCC whatever the outcome.
        /// </summary>
        private async Task QueryServerAsync(string barcode)
        {
            // Set only on the bin path, so an item lookup leaves a captured serial and scanned
            // SSCC in place.
            bool resetCapturedReferences = false;

            try
            {
                // True when serial capture was started. Then no server call is made;
                // SetCapturedInwardsSerialAsync takes the captured serial and runs this method
                // again.
                bool requestPutProductPlateLicense = false;

                var rest = new RestServiceFunctions();

                DTOQueryPutProduct putProductParams = new DTOQueryPutProduct();
                putProductParams.DocketNumber = _docketNumber;
                putProductParams.DocketId = _docketId;

                var storageBinBarcode = (string)null;

                // The SSCC flag travels with the query, and 20-character SSCC scans have their two
                // leading characters dropped so an 18-digit code is sent.
                if (HelperFunctions.IsSSCCBarcode(barcode))
                {
                    putProductParams.IsSscc = true;

                    // some scanners give us a 2 digit encoder identifier before the SSCC,
                    // UK GS1 manual has an example of an SCC 14 with leading '00' and the barcode generator also creates these
                    // just remove it here for consistency
                    if (barcode.Length == 20)
                        barcode = barcode.Substring(2); // [A][I] + 18 => [00] + 18
                }
                else
                    putProductParams.IsSscc = false;


                // Set up in case a gtin is scanned as part of a GS1128 barcode
                GS1128BarcodeParser gs1 = new GS1128BarcodeParser(barcode);

                // The GTIN is sent only when the possibly trimmed value still parses as GS1-128
                // with a GTIN.
                if (gs1.HasGTIN)
                    putProductParams.Gtin = gs1.GTIN;

                if (_currentProduct == null)
                {
                    // a null current product indicates a new put request, therefore all the fields should be blank. Otherwise, it's coming back with amend data in current product fields

                    string? productCode = _debtorSettings?.AllowSolteraSerialScanning ?? false
                        ? SolteraBarcodeParser.TryParse(barcode)
                        : null;

                    // When the debtor allows the alternative serial barcode format and its parser
                    // returns a product code, that code is looked up instead of the raw scan;
                    // otherwise the scan itself is the licence. ResetScanDetails then clears the
                    // previous product and its display.
                    putProductParams.License = string.IsNullOrWhiteSpace(productCode) ? barcode : productCode;

                    ResetScanDetails();
                }
                else if (string.IsNullOrWhiteSpace(_currentProduct.Serial) && _currentProduct.IsSerialControlled
                    && _currentProduct.SerialNumberType == SerialNumberType.Inwards && !_currentProduct.HasChildItems)
                {
                    // The triggering scan is not used on this branch. The serial must be captured
                    // before a bin can be confirmed, so the capture screen opens instead of a
                    // server call.
                    EnableScanner();

                    requestPutProductPlateLicense = true;

                    var serialCaptureIntent = new Intent(this, typeof(InwardsSerialCaptureActivity));

                    // The capture screen receives every product code plus the GTIN-8, -13 and -14
                    // of each product's first child item. Union drops duplicates and blanks are
                    // filtered out; for example, codes {"A","B"} and first-child GTIN-13s {"501",
                    // null} give A, B, 501.
                    var productCodes = _docket.Products.Select(p => p.ProductCode);
                    var docketItemGtin8s = _docket.Products.Select(p => p.ChildItems?.FirstOrDefault()?.Gtin8);
                    var docketItemGtin13s = _docket.Products.Select(p => p.ChildItems?.FirstOrDefault()?.Gtin13);
                    var docketItemGtin14s = _docket.Products.Select(p => p.ChildItems?.FirstOrDefault()?.Gtin14);
                    var allGtins = productCodes.Union(docketItemGtin8s).Union(docketItemGtin13s).Union(docketItemGtin14s).Where(s => !string.IsNullOrWhiteSpace(s));

                    InwardsSerialCaptureActivity.PutIntentData(serialCaptureIntent, _currentProduct.LicensePlateNumber, _currentProduct.ProductCode, _currentProduct.ProductDescription,
                        _docketId, _docket.AccountOwnerId, _docket.AccountOwnerRecordTypeId, allGtins);

                    // Started through the parent with request code 11, so the result goes to the
                    // host.
                    Parent.StartActivityForResult(serialCaptureIntent, 11);
                }
                else
                {
                    // Amend path: the query would reuse the displayed product's licence plate,
                    // handling unit and serial with the scanned SSCC, and the scan becomes the
                    // storage bin candidate.
                    putProductParams.License = _currentProduct.LicensePlateNumber;
                    putProductParams.HandlingUnitTypeId = _currentProduct.HandlingUnitTypeId;
                    putProductParams.Sscc = _scannedSSCC;
                    putProductParams.Serial = _currentProduct.Serial;

                    storageBinBarcode = barcode;
                }

                if (!requestPutProductPlateLicense)
                {
                    if (!string.IsNullOrWhiteSpace(storageBinBarcode))
                    {
                        // If docket item already has a allocated storage bin, and a prior barcode has already been scanned,
                        // interpret the newly scanned barcode as a storage bin and then validate and confirm the put docket item
                        resetCapturedReferences = true;
                        var confirmationResult = await AllocateAndConfirmPutDocketItemAsync(
                            _currentProduct.LicensePlateNumber,
                            barcode,
                            _capturedSerial,
                            _scannedSSCC,
                            _currentProduct.HandlingUnitTypeId);

                        // Only Success keeps the product on screen for the confirmation message.
                        // Every other result drops it, so the next scan starts a fresh item
                        // lookup.
                        var success = confirmationResult == AllocateAndConfirmResult.Success;

                        _barcodeEntry.Text = string.Empty;

                        if (!success)
                        {
                            // Reset current product
                            _currentProduct = null;
                            _barcodeEntry.Hint = "Scan Item";

                            // For example, scanning another item's licence plate while a product
                            // is shown finds no bin and returns StorageBinNotFound. With the
                            // product now null, the recursive call looks the code up as an item,
                            // and it cannot recurse further because the bin path needs a current
                            // product.
                            if (confirmationResult == AllocateAndConfirmResult.StorageBinNotFound)
                            {
                                // Pass scanned storage bin code to handle query action for consistent storage bin scanning logic
                                await QueryServerAsync(barcode);
                            }
                        }
                    }
                    else
                    {
                        // Lookup path: the request is logged and sent, and its response is stored
                        // in _lastResponse before the handler reads it.
                        DebugLogWriter.Instance.WriteLog(string.Format("PutDocketActivity.DTOQueryPutProduct - [{0}]", putProductParams.ToString()));

                        _lastResponse = await rest.CheckPutProductAsync(putProductParams);
                        await HandlePutLicenceResponseAsync(rest, barcode);
                    }

                    EnableScanner();
                    DismissSearchDialog();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, capture or bin paths ends here with the error
                // sound, a cleared entry and an error dialog.
                HandleQueryDocketException(ex, barcode);
            }
            finally
            {
                if (resetCapturedReferences)
                {
                    _capturedSerial = null;
                    ResetScannedSSCC();
                }

                DismissSearchDialog();
                EnableScanner();
            }
        }

        /// <summary>
        /// Checks that the scanned barcode is a known storage bin, then finds the docket item with
        /// the licence plate, patches captured details, allocates when needed and confirms. Each
        /// failure shows its own message except StorageBinNotFound, which is returned silently so
        /// the caller can re-query the code as an item.
        /// </summary>
        private async Task<AllocateAndConfirmResult> AllocateAndConfirmPutDocketItemAsync(string licensePlateNumber,
            string storageBinBarcode, string? capturedSerial, string? capturedSscc, int? handlingUnitTypeId)
        {
            var restService = new RestServiceFunctions();
            var storageBinResult = await restService.CheckWHLocationName(storageBinBarcode);

            // A StorageBinId of zero or less means the name lookup found no bin.
            if (storageBinResult.StorageBinId > 0)
            {
                // Find docket item for the license plate scanned. If a license plate is attached to more than one docket item, each docket item with matching license plate will
                // be checked to see if the storage bin scanned matches the allocated storage bin id.
                var docketProductItem = _docket.Products
                    .SelectMany(p => p.ChildItems.Select(docketItem => (p, docketItem)))
                    .SingleOrDefault(dp => dp.docketItem.LicensePlateNumber == licensePlateNumber);

                // The query pairs each docket product with each of its child items. With no
                // licence plate match, the default tuple has a null docketItem, which is reported
                // as DocketItemNotFound.
                if (docketProductItem.docketItem is not null)
                {
                    int docketItemId = docketProductItem.docketItem.DocketItemId;

                    // Serial, SSCC and handling unit are written to the item before allocation, so
                    // a patch failure stops the put with no allocation made.
                    var patchDocketItemError = await PatchDocketItemAsync(docketItemId, capturedSerial, capturedSscc, handlingUnitTypeId);

                    if (string.IsNullOrWhiteSpace(patchDocketItemError))
                    {
                        // If docket item is already allocated to the same storage bin, there is no need to allocate again.
                        var allocatedStorageBinId = docketProductItem.Item1.AllocatedStorageBinId;
                        var allocatedStorageBinFullName = docketProductItem.Item1.AllocatedStorageBinFullName;
                        // The existing allocation is read from the parent product (Item1), not the
                        // child item. Only when it is null is the item allocated to the scanned
                        // bin, and a null result then means allocation failed and its error has
                        // already been shown.
                        allocatedStorageBinId ??= await AllocatePutDocketItemAsync(docketItemId, storageBinResult.StorageBinId);

                        if (allocatedStorageBinId is not null)
                        {
                            // For example, a product allocated to bin 12 with a scanned bin
                            // resolving to 12 is confirmed. A scanned bin of 15 shows a message
                            // naming the allocated location and returns
                            // AllocatedToDifferentLocation with nothing confirmed.
                            if (allocatedStorageBinId == storageBinResult.StorageBinId)
                            {
                                var confirmed = await ConfirmPutDocketItemAsync(_docketId, docketItemId, storageBinResult.fullName);

                                if (!confirmed)
                                {
                                    // If the docket item was newly allocated, it needs to be deallocated again since confirmation was unsuccessful.
                                    if (docketProductItem.Item1.AllocatedStorageBinId is null)
                                    {
                                        // Passing nulls to deallocate, unfortunate lack of a DELETE variant since this is the closes analogue.
                                        var allocateResult = await _docketApiService.AllocatePutDocketItemsAsync(
                                            _docketId,
                                            new Dictionary<int, int?>() { [docketItemId] = null });

                                        if (!allocateResult.HasSucceeded)
                                        {
                                            // The unallocation heading is placed before the
                                            // server's errors, and all are shown one per line.
                                            var errors = allocateResult.Errors.Prepend("Failed to unallocate put docket item from storage bin that failed validation.");
                                            ShowResponseError(string.Join(System.Environment.NewLine, errors));
                                        }
                                    }
                                }

                                return confirmed ? AllocateAndConfirmResult.Success : AllocateAndConfirmResult.FailedConfirmation;
                            }
                            else
                            {
                                ShowResponseError("Destination '" + storageBinResult.fullName + "' is invalid. License Plate: "
                                    + licensePlateNumber + " has been allocated to Location: '" + allocatedStorageBinFullName + "'");
                                return AllocateAndConfirmResult.AllocatedToDifferentLocation;
                            }
                        }
                        else
                        {
                            return AllocateAndConfirmResult.FailedAllocation;
                        }
                    }
                    else
                    {
                        ShowResponseError(patchDocketItemError);
                        return AllocateAndConfirmResult.FailedToUpdateDocketItem;
                    }
                }
                else
                {
                    ShowResponseError("Docket Item " + licensePlateNumber + " was not found on this docket");
                    return AllocateAndConfirmResult.DocketItemNotFound;
                }
            }
            else
            {
                return AllocateAndConfirmResult.StorageBinNotFound;
            }
        }

        /// <summary>
        /// Assigns captured serial, SSCC and handling unit to docket item. Returns the error message if the update fails, otherwise null.
        /// </summary>
        private async Task<string?> PatchDocketItemAsync(int docketItemId, string? capturedSerial, string? capturedSscc, int? handlingUnitTypeId)
        {
            string? patchDocketItemError = null;

            // If there is no serial, no sscc and no handling unit there is nothing to do.
            if (!string.IsNullOrWhiteSpace(capturedSerial) || !string.IsNullOrWhiteSpace(capturedSscc) || handlingUnitTypeId.HasValue)
            {
                // Blank serial or SSCC strings are sent as null, so only real values are written;
                // the handling unit id is passed as given.
                var patchDocketItemResult = await _docketApiService.PatchDocketItemAsync(_docketId, docketItemId,
                    new Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.DTDocketItemPatch
                    {
                        Serial = string.IsNullOrWhiteSpace(capturedSerial) ? null : capturedSerial,
                        HandlingUnitTypeId = handlingUnitTypeId,
                        Sscc = string.IsNullOrWhiteSpace(capturedSscc) ? null : capturedSscc
                    });

                if (!patchDocketItemResult.HasSucceeded)
                {
                    // For example, two server errors produce three lines: the fixed heading first,
                    // then each error.
                    patchDocketItemError = string.Join(System.Environment.NewLine, patchDocketItemResult.Errors.Prepend("Failed to update Docket Item."));
                }
            }

            return patchDocketItemError;
        }

        /// <summary>
        /// Returns the allocated storage bin id, or null if no bins were allocated.
        /// </summary>
        private async Task<int?> AllocatePutDocketItemAsync(int docketItemId, int storageBinId)
        {
            int? allocatedStorageBinId = null;

            // Sends a single-entry map from docket item id to bin id for this docket.
            var allocateDocketItemResult = await _docketApiService.AllocatePutDocketItemsAsync(
                _docketId,
                new Dictionary<int, int?>()
                {
                    [docketItemId] = storageBinId
                });

            if (allocateDocketItemResult.HasSucceeded)
            {
                // An allocation counts only when every outcome validated and all outcomes name one
                // non-null bin. For example, outcome bins {7, 7} give 7, while {7, 9} report
                // multiple bins and return null.
                var outcomes = allocateDocketItemResult.Value.PutAllocationOutcomes;

                if (outcomes != null && outcomes.Any())
                {
                    var allocatedStorageBinIds = outcomes.Select(outcome => outcome.StorageBinId).Distinct();

                    if (outcomes.Any(outcome => !outcome.ValidationSuccessful))
                    {
                        // The error messages of all outcomes are joined one per line.
                        ShowResponseError(string.Join(System.Environment.NewLine, outcomes.SelectMany(outcome => outcome.ErrorMessages)));
                    }
                    else if (allocatedStorageBinIds.Count() > 1)
                    {
                        ShowResponseError("Docket Item was allocated to multiple storage bins when it was only expected to be allocated to one.");
                    }
                    else if (allocatedStorageBinIds.SingleOrDefault() == null)
                    {
                        ShowResponseError("Docket Item wasn't allocated to any storage bins, but no errors were returned.");
                    }
                    else
                    {
                        allocatedStorageBinId = allocatedStorageBinIds.Single();
                    }
                }
                else
                {
                    ShowResponseError("Failed to allocate Put Docket Item. No Allocation Outcome was returned by the server.");
                }
            }
            else
            {
                ShowResponseError(string.Join(System.Environment.NewLine, allocateDocketItemResult.Errors));
            }

            return allocatedStorageBinId;
        }

        /// <summary>
        /// Returns true after successful confirmation, or false if unsuccessful.
        /// </summary>
        private async Task<bool> ConfirmPutDocketItemAsync(int docketId, int docketItemId, string? storageBinFullName)
        {
            var confirmDocketItemResult = await _docketApiService.ConfirmPutDocketItemAsync(docketId, docketItemId);

            if (confirmDocketItemResult.HasSucceeded)
            {
                // The docket is reloaded and the success handling runs before this returns. By the
                // time the caller sees true, the screen has already moved to the next item or the
                // completion path.
                await HandleDocketItemConfirmedAsync(storageBinFullName);
            }
            else
            {
                ShowResponseError(string.Join(System.Environment.NewLine, confirmDocketItemResult.Errors.Prepend("Failed to confirm Docket Item.")));
            }

            return confirmDocketItemResult.HasSucceeded;
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Reports a failed query through the shared helper. If reporting itself throws, the
        /// original exception is logged to the server and the reporting error's message is shown in
        /// a plain dialog.
        /// </summary>
        private void HandleQueryDocketException(Exception ex, string barcode)
        {
            try
            {
                PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Error_24291__soundbible_com__1_);

                string queryAction = string.Format("PutDocketActivity.ParseScannedBarcode [{0}]", barcode);

                DismissSearchDialog();

                _barcodeEntry.Text = "";

                HelperFunctions.HandleQueryException(ex, queryAction, OkDialogButtonClick, this);
            }
            catch (Exception ex2)
            {
                RestServiceFunctions rest = new RestServiceFunctions();

                rest.LogError(ex, "PutDocketActivity.HandleQueryDocketException");

                HelperFunctions.ShowInfoDialog(this, "App Exception", ex2.Message, OkDialogButtonClick);
            }
        }

        /// <summary>
        /// Shows the message beside a cross in the error colour with the error sound, reveals the
        /// detail scroll view and hides the docket instructions. It does not clear the current
        /// product, so callers decide whether to reset.
        /// </summary>
        public void ShowResponseError(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Error_24291__soundbible_com__1_);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.cross);
            _responseText.Text = description;
            HelperFunctions.SetTextColor(_responseText, Resource.Color.error_message_color);
            ShowScrollView();

            // Set id of last field visible, so response text gets appended to it
            IdentifyAndSetLastFieldID();

            _instructionsLayout.Visibility = ViewStates.Gone;
        }

        private void HideResponse()
        {
            _responseImage.Visibility = ViewStates.Gone;
            _responseText.Visibility = ViewStates.Gone;
            _responseText.Text = "";
        }

        /// <summary>
        /// Reads _lastResponse in order: no response, an error or empty answer, a put product, then
        /// a stock list. The barcode is the value scanned, used in messages and to decide whether
        /// it is shown as the scanned SSCC.
        /// </summary>
        private async Task HandlePutLicenceResponseAsync(RestServiceFunctions rest, string barcode)
        {
            _barcodeEntry.Text = "";

            if (_lastResponse == null)
            {
                string errMsg = string.Format("Put Item:{0} Error - RESEPOSNE IS NULL", barcode);

                DebugLogWriter.Instance.WriteLog(errMsg);

                // With no response object, the REST helper's last response code and reason are
                // shown on two lines.
                ShowResponseError(string.Format("Response Code:{0}{2}Reason:{1}", rest.LastResponseCode, rest.LastResponseReason, System.Environment.NewLine));
            }
            else if (!string.IsNullOrWhiteSpace(_lastResponse.ErrorMessage) ||
                (string.IsNullOrWhiteSpace(_lastResponse.PutStorageBinFullName) && _lastResponse.PutProduct == null && _lastResponse.Stock == null))
            {
                // An answer with no bin name, no product and no stock counts as an error even
                // without a message; its ToString text is shown in that case.
                string error = !string.IsNullOrWhiteSpace(_lastResponse.ErrorMessage) ? _lastResponse.ErrorMessage : _lastResponse.ToString();

                DebugLogWriter.Instance.WriteLog(string.Format("HandlePutLicenceResponse - Barcode:{0} - errMsg:{1}", barcode, error));

                // The server's "No stock found" text is replaced by a message that depends on
                // whether a product is displayed, since the scan could then also have been meant
                // as a location.
                if (error.Contains("No stock found"))
                {
                    if (_currentProduct != null)
                    {
                        _barcodeEntry.Hint = "Scan Item Or Location";
                        ShowResponseError("Scanned barcode not recognised as a docket item or location");
                    }
                    else
                    {
                        _barcodeEntry.Hint = "Scan Item";
                        ShowResponseError("Scanned barcode not recognised as a docket item");
                    }
                }
                else
                {
                    ShowResponseError(error);
                }
            }
            else if (_lastResponse.PutProduct != null)
            {
                _currentProduct = _lastResponse.PutProduct;

                // Membership is checked by licence plate across all child items. When the plate is
                // absent the reload event fires, but the product is still displayed.
                bool isPutIntoCurrentDocket = _docket.Products.Any(p => p.ChildItems.Any(di => di.LicensePlateNumber == _currentProduct.LicensePlateNumber));

                // Scanned item is not for current docket, ask service to reload docket and try again
                if (!isPutIntoCurrentDocket)
                {
                    OnDocketReloadRequired();
                }

                DisplayPutProduct();

                // Has SSCC associated with scan?
                if (HelperFunctions.IsSSCCBarcode(barcode) && _currentProduct.Sscc != barcode || !string.IsNullOrWhiteSpace(_lastResponse.ScannedSscc))
                {
                    // && binds tighter than ||, so the scan is shown as the SSCC either when it is
                    // an SSCC different from the product's own, or when the server reported a
                    // scanned SSCC. In the second case the scanned barcode, not the server's
                    // value, is what gets shown.
                    ShowScannedSSCC(barcode);
                }
                // With a bin already chosen, the next step is to rescan the item to confirm, which
                // matches the check at the top of QueryBarcodeAsync.
                if (_selectedLocationBarcode != null)
                {
                    _barcodeEntry.Hint = "Scan Item again to confirm";
                }
            }
            else if (_lastResponse.Stock != null && _lastResponse.Stock.Any())
            {
                // With auto-select on, the first stock line's licence plate is queried at once and
                // the new response is handled by this same method, skipping the selection screen.
                // For example, a scan matching three stock lines proceeds with the first one
                // returned.
                if (_debtorSettings?.AutoSelectLicensePlateOnPutaway == true)
                {
                    var stockItem = _lastResponse.Stock.First();

                    var putProductParams = new DTOQueryPutProduct();
                    putProductParams.DocketNumber = _docketNumber;
                    putProductParams.DocketId = _docketId;
                    putProductParams.License = stockItem.licensePlate;

                    // Has SSCC associated with scan?
                    if (ShouldShowScannedSSCC(barcode))
                    {
                        ShowScannedSSCC(barcode);
                    }

                    _lastResponse = await rest.CheckPutProductAsync(putProductParams);
                    await HandlePutLicenceResponseAsync(rest, barcode);
                }
                else
                {
                    // Otherwise the selected bin is released and the user picks a line on the
                    // selection screen.
                    ClearSelectedLocation(true);
                    DisplaySelectDocketItemList(_lastResponse);
                }
            }
        }

        private async Task HandleDocketItemConfirmedAsync(string? storageBinFullName)
        {
            // Reload the updated docket
            var restService = new RestServiceFunctions();
            var result = await restService.QueryPutDocket(_docketNumber);
            // The reloaded copy replaces _docket, so later licence plate and allocation checks see
            // the new state.
            _docket = result;

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.tick);
            // _currentProduct is still set here, because the caller clears it only on failure.
            _responseText.Text = string.Format("License [{0}] put away in location '{1}'", _currentProduct.LicensePlateNumber, storageBinFullName);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.spinner_text_color);
            ShowScrollView();

            // Relies on DocketStatus ordering: any status at or after Complete ends the docket.
            if (result.Status >= DocketStatus.Complete)
            {
                // Entity-level WMS settings decide whether service charges are offered. Yes
                // switches to the services tab, and No goes home after the timer.
                if (Database.Instance.EntityLevelWmsSettings.PromptForServiceChargesOnDocketConfirm)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Service Charges");
                    alert.SetMessage("Do you want to apply Services to this Docket");

                    alert.SetNegativeButton("No", (senderALert, args) => { ReturnToHomeScreen(); });

                    alert.SetPositiveButton("Yes", (senderAlert, args) => { GoToServicesScreen(); });

                    Dialog d = alert.Create();
                    d.Show();
                }
                else
                {
                    ReturnToHomeScreen();
                }
            }
            else
            {
                // The docket is not finished: the product, response and SSCC are cleared and the
                // host is asked to re-query the docket. That call is not awaited, so this method
                // does not wait for the host's reload.
                PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Ok_27292__soundbible_com__1_);
                ResetProductDetails();
                _lastResponse = null;
                ResetScannedSSCC();
                _barcodeEntry.Hint = "Scan Item";
                var pdParent = (PutDocketTabbedActivity)Parent;
                pdParent.QueryPutDocketAsync();
            }
        }

        private void GoToServicesScreen()
        {
            var pdParent = (PutDocketTabbedActivity)Parent;
            pdParent.ShowServicesTab();
        }

        /// <summary>
        /// Appends the completion line to the tick message and starts the one-shot timer; the move
        /// home happens in TimerElapsed five seconds later.
        /// </summary>
        private void ReturnToHomeScreen()
        {
            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Completed_26509__soundbible_com__1_);

            _responseText.Text += string.Format("{0}{0}Docket Completed", System.Environment.NewLine);

            IdentifyAndSetLastFieldID();

            _timer.Enabled = true;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is disposed after its single tick. Home is then started with NewTask and
            // ClearTask, which clears the existing task's activities, and this activity finishes.
            _timer.Dispose();

            Intent loginIntent = new Intent(this, typeof(HomeActivity));
            loginIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(loginIntent);

            Finish();

            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
        }

        /// <summary>
        /// Later checks win, so the priority is put instructions, then handling unit, then UN code,
        /// then attribute. When none is visible the previous id is kept. For example, with the
        /// attribute and UN code rows visible and the rest gone, the id becomes the UN code value.
        /// </summary>
        public void IdentifyAndSetLastFieldID()
        {
            if (_attributeLabel.Visibility == ViewStates.Visible)
                _lastFieldId = Resource.Id.attributeTextValue;

            if (_UNCodeLabel.Visibility == ViewStates.Visible)
                _lastFieldId = Resource.Id.UNCodeTextValue;

            if (_handlingUnit.Visibility == ViewStates.Visible)
                _lastFieldId = Resource.Id.handlingUnitLabel;

            if (_PutInstructionsValue.Visibility == ViewStates.Visible)
                _lastFieldId = Resource.Id.PutInstructionsValue;
        }

        public override void OnBackPressed()
        {
            // After the base handling, the slide animation is applied and the activity is finished
            // explicitly.
            base.OnBackPressed();

            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
            Finish();
        }

        /// <summary>
        /// Queries the docket by an SSCC and routes the answer through the same response handler as
        /// scans. On an exception the scanner is not re-enabled here; the handler passes
        /// OkDialogButtonClick, which re-enables it.
        /// </summary>
        public async Task QueryGs1DataAsync(string sscc)
        {
            try
            {
                DisableScanner();
                ShowSearchingDialog();

                var rest = new RestServiceFunctions();

                _lastResponse = await rest.QueryGs1Async(_docketNumber, _docketId, sscc);

                await HandlePutLicenceResponseAsync(rest, sscc);

                EnableScanner();
                DismissSearchDialog();
            }
            catch (Exception ex)
            {
                HandleQueryGS1Exception(ex, sscc);
            }
        }

        private void HandleQueryGS1Exception(Exception ex, string sscc)
        {
            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Error_24291__soundbible_com__1_);

            // The SSCC is included in the query action text passed to the shared exception helper.
            string queryAction = string.Format("PutDocketActivity.QueryGS1Data SSCC:[{0}]", sscc);

            DismissSearchDialog();

            HelperFunctions.HandleQueryException(ex, queryAction, this.OkDialogButtonClick, this);
        }

        /// <summary>
        /// Matches a legacy label against the docket held by the host, without a server lookup,
        /// then queries the server by the matching licence plate.
        /// </summary>
        private async Task FindLegacyLabelLicensePlateAsync(GS1128BarcodeParser gs1, string barcode)
        {
            try
            {
                var rest = new RestServiceFunctions();

                rest.LogInformation("Put Docket Scan - Legacy Label scanned. Dkt#:" + _docketNumber + " - Gtin:" + gs1.GTIN 
                    + " - PCode:" + gs1.ProductCode + " - Batch:" + gs1.BatchNumber + " - Serial:" + gs1.SerialNumber, true);

                // For example, a label with an empty GTIN and product code "P100" is matched by
                // "P100" together with the label's batch and serial.
                string gtin = string.IsNullOrWhiteSpace(gs1.GTIN) ? gs1.ProductCode : gs1.GTIN;
                var childItem = ((PutDocketTabbedActivity)Parent).FindLegacyLabelLicensePlate(gtin, gs1.BatchNumber, gs1.SerialNumber);

                if (childItem != null)
                {
                    rest.LogInformation("Put Docket Scan - Legacy Label scanned. Matching LicensePlate:[" + childItem.LicensePlateNumber + "] found on device", true);

                    await QueryServerAsync(childItem.LicensePlateNumber);
                }
                else
                {   
                    rest.LogInformation("Put Docket Scan - Legacy Label scanned. No matching LicensePlate found on device", true);

                    PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Error_24291__soundbible_com__1_);
                    // With no match, QueryServerAsync is never called, so the dialog, scanner and
                    // entry are restored here instead.
                    ShowResponseError("No license plate found matching the scanned legacy label in this docket");
                    DismissSearchDialog();
                    EnableScanner();
                    _barcodeEntry.Text = "";
                }
            }
            catch (Exception ex)
            {
                HandleFindLegacyLicensePlateException(ex, barcode);
            }
        }

        private void HandleFindLegacyLicensePlateException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Error_24291__soundbible_com__1_);

            // The barcode is included in the query action text passed to the shared exception
            // helper.
            string queryAction = $"PutDocketActivity.FindLegacyLabelLicensePlate - Barcode:[{barcode}]";

            DismissSearchDialog();

            HelperFunctions.HandleQueryException(ex, queryAction, OkDialogButtonClick, this);
        }

        /// <summary>
        /// Order matters. All detail fields are made visible first, then PopulateFieldData fills
        /// them and hides the empty optional rows, then the preferred location row is shown only
        /// when named. The hint asks for a location because the next scan is taken as a storage
        /// bin.
        /// </summary>
        private void DisplayPutProduct()
        {
            DebugLogWriter.Instance.WriteLog("Put Docket Response: " + _currentProduct.LicensePlateNumber);

            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Ok_27292__soundbible_com__1_);

            _barcodeEntry.Hint = "Scan Location";
            _barcodeEntry.Text = "";


            DisplayStandardProductFields();

            PopulateFieldData();

            SetPreferredLocationVisibility();
        }

        private void DisplayInstructions(string instructions)
        {
            // Empty or whitespace instructions hide the whole block.
            if (string.IsNullOrWhiteSpace(instructions))
            {
                _instructionsLayout.Visibility = ViewStates.Gone;
                return;
            }

            instructions = instructions.Trim();

            _instructionsLayout.Visibility = ViewStates.Visible;

            // Text measured as wider than the space left after the framing padding is collapsed,
            // with only the prompt and its "(Click to show)" suffix shown. Shorter text is shown
            // in full.
            if (HelperFunctions.TextTooWide(instructions, _instructions.Paint, _framingLayout.PaddingLeft + _framingLayout.PaddingRight, Resources.DisplayMetrics))
            {
                _instructionsPrompt.Text += _clickToShow;
                _instructions.Visibility = ViewStates.Gone;
            }
            else
            {
                _instructions.Visibility = ViewStates.Visible;
            }

            _instructions.Text = instructions;
        }

        /// <summary>
        /// Takes the loaded docket and debtor settings; debtorSettings may be null, which leaves
        /// alternative serial parsing and auto-select off. A docket whose status is not New is
        /// shown with scanning disabled.
        /// </summary>
        public void InitialiseDocket(DTOPutDocket docket, IDebtorWmsSettings? debtorSettings)
        {
            _docket = docket;
            _debtorSettings = debtorSettings;

            DisplayInstructions(_docket.Instructions);

            if (_docket.Status != DocketStatus.New)
            {
                DisplayDocketNotNew();
            }
        }

        private void OnInstructionsClick(object sender, EventArgs e)
        {
            // Collapsing restores the suffix, and expanding shows the original prompt text.
            if (_instructionsExpanded)
            {
                _instructions.Visibility = ViewStates.Gone;
                _instructionsPrompt.Text = _instructionsPromptText + _clickToShow;
            }
            else
            {
                _instructions.Visibility = ViewStates.Visible;
                _instructionsPrompt.Text = _instructionsPromptText;
            }

            _instructionsExpanded = !_instructionsExpanded;
        }

        /// <summary>
        /// Stores the barcode as the scanned SSCC, which is sent with later amend queries and bin
        /// confirmations, and shows it.
        /// </summary>
        private void ShowScannedSSCC(string sscc)
        {
            _scannedSSCC = sscc;
            _scannedSSCCText.Text = _scannedSSCC;

            _scannedSSCCLabel.Visibility = ViewStates.Visible;
            _scannedSSCCText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Empties the scanned SSCC and hides its row, so the next item starts without one.
        /// </summary>
        private void ResetScannedSSCC()
        {
            _scannedSSCC = "";
            _scannedSSCCText.Text = _scannedSSCC;

            _scannedSSCCLabel.Visibility = ViewStates.Gone;
            _scannedSSCCText.Visibility = ViewStates.Gone;
        }

        private void SetPreferredLocationVisibility()
        {
            if(string.IsNullOrWhiteSpace(_currentProduct.PreferredStorageBinFullName))
            {
                _prefLocationLabel.Visibility = ViewStates.Gone;
                _prefLocationText.Visibility = ViewStates.Gone;
            }else
            {
                _prefLocationLabel.Visibility = ViewStates.Visible;
                _prefLocationText.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Makes every detail field visible, including the optional ones; PopulateFieldData must
        /// follow to hide those that are empty.
        /// </summary>
        private void DisplayStandardProductFields()
        {
            _productLabel.Visibility = ViewStates.Visible;
            _productCodeText.Visibility = ViewStates.Visible;
            _productDescText.Visibility = ViewStates.Visible;

            _quantityText.Visibility = ViewStates.Visible;
            _quantityLabel.Visibility = ViewStates.Visible;

            _allocLabel.Visibility = ViewStates.Visible;
            _allocText.Visibility = ViewStates.Visible;

            _licenceLabel.Visibility = ViewStates.Visible;
            _licenceText.Visibility = ViewStates.Visible;

            _batchLabel.Visibility = ViewStates.Visible;
            _batchText.Visibility = ViewStates.Visible;

            _serialLabel.Visibility = ViewStates.Visible;
            _serialText.Visibility = ViewStates.Visible;

            _ssccLabel.Visibility = ViewStates.Visible;
            _ssccText.Visibility = ViewStates.Visible;

            _gtinLabel.Visibility = ViewStates.Visible;
            _gtinText.Visibility = ViewStates.Visible;

            _expiryLabel.Visibility = ViewStates.Visible;
            _expiryText.Visibility = ViewStates.Visible;

            _attributeLabel.Visibility = ViewStates.Visible;
            _attributeValue.Visibility = ViewStates.Visible;

            _UNCodeLabel.Visibility = ViewStates.Visible;
            _UNCodeValue.Visibility = ViewStates.Visible;

            _handlingUnitLabel.Visibility = ViewStates.Visible;
            _handlingUnit.Visibility = ViewStates.Visible;

            _PutInstructionsLabel.Visibility = ViewStates.Visible;
            _PutInstructionsValue.Visibility = ViewStates.Visible;

            ShowScrollView();
        }

        /// <summary>
        /// Re-anchors below so it sits under above, with gap as the top margin in pixels. The
        /// parameters are edited in place, so the change shows on the next layout pass.
        /// </summary>
        private void MakeVerticallyAdjacent(TextView above, TextView below, int gap)
        {
            RelativeLayout.LayoutParams Params = (RelativeLayout.LayoutParams)below.LayoutParameters;
            Params.RemoveRule(LayoutRules.Below);
            Params.AddRule(LayoutRules.Below, above.Id);
            Params.TopMargin = gap;
        }

        private void PopulateFieldData()
        {
            _prefLocationText.Text = _currentProduct.PreferredStorageBinFullName;

            _productCodeText.Text = _currentProduct.ProductCode;
            _productDescText.Text = _currentProduct.ProductDescription;
            _quantityText.Text = _currentProduct.QuantitySummary;

            // With an allocated bin shown, the licence label sits directly under the allocation
            // label. Without it, the licence label sits under the description with a 5-pixel gap,
            // so no empty row appears.
            if (!string.IsNullOrWhiteSpace(_currentProduct.StorageBinFullName))
            {
                _allocText.Text = _currentProduct.StorageBinFullName;
                _allocLabel.Visibility = ViewStates.Visible;
                _allocText.Visibility = ViewStates.Visible;
                MakeVerticallyAdjacent(_allocLabel, _licenceLabel, 0);
            }
            else
            {
                _allocLabel.Visibility = ViewStates.Gone;
                _allocText.Visibility = ViewStates.Gone;
                MakeVerticallyAdjacent(_productDescText, _licenceLabel, 5);
            }

            _licenceText.Text = _currentProduct.LicensePlateNumber;

            // When the customer row is Invisible, as ResetProductDetails leaves it, the quantity
            // label is anchored below the licence label.
            if (_customerLabel.Visibility == ViewStates.Invisible)
            {
                RelativeLayout.LayoutParams Params = (RelativeLayout.LayoutParams)_quantityLabel.LayoutParameters;
                Params.AddRule(LayoutRules.Below, _licenceLabel.Id);
            }

            _batchText.Text = _currentProduct.Batch;
            _serialText.Text = _currentProduct.Serial;
            _ssccText.Text = _currentProduct.Sscc;

            // GTIN may be derrived from a GTIN14, GTIN13, or GTIN8 so we need to determine which
            if (!string.IsNullOrWhiteSpace(_currentProduct.Gtin8))
            {
                // The first non-blank GTIN wins, in order 8, 13, 14. If all are blank, the label
                // and text are left as they were, which after ResetProductDetails is "GTIN:" and
                // empty.
                _gtinLabel.Text = "GTIN8:";
                _gtinText.Text = _currentProduct.Gtin8;
            }
            else if (!string.IsNullOrWhiteSpace(_currentProduct.Gtin13))
            {
                _gtinLabel.Text = "GTIN13:";
                _gtinText.Text = _currentProduct.Gtin13;
            }
            else if (!string.IsNullOrWhiteSpace(_currentProduct.Gtin14))
            {
                _gtinLabel.Text = "GTIN14:";
                _gtinText.Text = _currentProduct.Gtin14;
            }

            // Expiry Date may be a Sell-By/Best-Before/Expiry/Use-By Date
            if (!string.IsNullOrWhiteSpace(_currentProduct.DateType))
            {
                // For example, a DateType of "Best Before" gives the label "Best Before:". Without
                // a date type the label falls back to "Expiry:" and the date is left blank even if
                // Expiry holds a value.
                _expiryLabel.Text = _currentProduct.DateType + ":";
                _expiryText.Text = _currentProduct.Expiry;
            }
            else
            {
                _expiryLabel.Text = "Expiry:";
                _expiryText.Text = "";
            }

            if (!string.IsNullOrWhiteSpace(_currentProduct.Attribute))
            {
                _attributeValue.Text = _currentProduct.Attribute;
            }
            else
            {
                _attributeValue.Text = "";
            }

            if (!string.IsNullOrWhiteSpace(_currentProduct.UNCode))
            {
                _UNCodeValue.Text = _currentProduct.UNCode;
            }
            else
            {
                _UNCodeValue.Text = "";
            }

            // Text is set before visibility because DisplayStandardProductFields has just shown
            // these rows, and only the empty ones are hidden here.
            if (string.IsNullOrWhiteSpace(_currentProduct.Attribute))
            {
                _attributeLabel.Visibility = ViewStates.Gone;
                _attributeValue.Visibility = ViewStates.Gone;
            }

            if (string.IsNullOrWhiteSpace(_currentProduct.UNCode))
            {
                _UNCodeLabel.Visibility = ViewStates.Gone;
                _UNCodeValue.Visibility = ViewStates.Gone;
            }

            // A null or empty handling unit list hides the picker row.
            if (_currentProduct.HandlingUnits != null && _currentProduct.HandlingUnits.Any())
            {
                CreateHandlingUnitAdapter();
            }
            else
            {
                _handlingUnitLabel.Visibility = ViewStates.Gone;
                _handlingUnit.Visibility = ViewStates.Gone;
            }

            if (!string.IsNullOrWhiteSpace(_currentProduct.PutInstructions))
            {
                _PutInstructionsValue.Text = _currentProduct.PutInstructions;
            }
            else
            {
                _PutInstructionsLabel.Visibility = ViewStates.Gone;
                _PutInstructionsValue.Visibility = ViewStates.Gone;
            }

            // The quarantine icon reflects either the whole docket or this product being
            // quarantined.
            HelperFunctions.UpdateQuarantinedIcon(_quarantinedIcon, _docket.Quarantined || _currentProduct.Quarantined, false);
        }

        /// <summary>
        /// The same test as in the put-product branch, but null-safe on the current product,
        /// because on the auto-select path no product may be displayed yet.
        /// </summary>
        private bool ShouldShowScannedSSCC(string barcode)
        {
            return (HelperFunctions.IsSSCCBarcode(barcode) && _currentProduct?.Sscc != barcode) || !string.IsNullOrWhiteSpace(_lastResponse.ScannedSscc);
        }

        /// <summary>
        /// Hands the stock list to the selection screen through the shared Database, clears the
        /// current item and SSCC, and starts the screen through the parent with request code 1 and
        /// the server's scanned SSCC.
        /// </summary>
        private void DisplaySelectDocketItemList(DTOQueryPutLicenseResponse response)
        {
            PlaySound.PlayNotification(this, Resource.Raw.SmartSCAN1902_Notify_Ok_27292__soundbible_com__1_);
            DebugLogWriter.Instance.WriteLog("Put Docket Response - DisplayStockList(count:" + response.Stock.Count.ToString());

            Database database = Database.Instance;
            database.SubstituteJobDetails = response.Stock;

            _currentProduct = null;
            ResetScanDetails();
            ResetScannedSSCC();
            Intent i = SelectLicencePlateActivity.CreateIntent(this, new[] { _docketNumber }, true, response.ScannedSscc);
            Parent.StartActivityForResult(i, 1);
            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);

            DismissSearchDialog();
        }

        /// <summary>
        /// Takes the stock line chosen on the selection screen from Database.SelectedJobDetail and
        /// shows any SSCC that came with it. It then reruns the normal scan flow with its licence
        /// plate, which reaches an item lookup when no product is displayed.
        /// </summary>
        public async Task PutProductLicenseSelectedAsync(string ssccBarcode)
        {
            DTOJobDetail selectedStockItem = Database.Instance.SelectedJobDetail;
            if (!string.IsNullOrWhiteSpace(ssccBarcode))
            {
                ShowScannedSSCC(ssccBarcode);
            }
            _lastResponse = null;
            _barcodeEntry.Text = selectedStockItem.licensePlate;
            await QueryBarcodeAsync();
        }

        /// <summary>
        /// Setting the serial on the product makes QueryServerAsync skip serial capture this time.
        /// The selected bin is reused when there is one; otherwise the entry text is sent, and if
        /// that is blank the amend query runs instead of a bin confirmation.
        /// </summary>
        public async Task SetCapturedInwardsSerialAsync(string serial)
        {
            _currentProduct.Serial = serial;
            _capturedSerial = serial;
            await QueryServerAsync(_selectedLocationBarcode ?? _barcodeEntry.Text);
        }

        public void SetSelectedLocationBarcode(string barcode)
        {
            // Null or empty input is ignored, so a location can only be cleared through
            // ClearSelectedLocation.
            if (!String.IsNullOrEmpty(barcode))
            {
                _selectedLocationBarcode = barcode;
            }
        }

        public void ClearSelectedLocation(bool raiseEvent = false)
        {
            _selectedLocationBarcode = null;

            // The unlock event fires only when raiseEvent is true; the field is cleared either
            // way.
            if (raiseEvent)
            {
                OnLocationUnlockedEvent();
            }
        }

        /// <summary>
        /// Uses Invisible rather than Gone, so fields keep their layout space while blank. Dropping
        /// the current product returns QueryServerAsync to item lookup, and the GTIN label is reset
        /// because PopulateFieldData may have renamed it.
        /// </summary>
        private void ResetProductDetails()
        {
            _currentProduct = null;

            _prefLocationLabel.Visibility = ViewStates.Invisible;
            _prefLocationText.Visibility = ViewStates.Invisible;

            _productLabel.Visibility = ViewStates.Invisible;
            _productCodeText.Visibility = ViewStates.Invisible;
            _productDescText.Visibility = ViewStates.Invisible;
            _quantityLabel.Visibility = ViewStates.Invisible;

            _quantityText.Visibility = ViewStates.Invisible;

            _allocLabel.Visibility = ViewStates.Invisible;
            _allocText.Visibility = ViewStates.Invisible;
            _licenceLabel.Visibility = ViewStates.Invisible;
            _licenceText.Visibility = ViewStates.Invisible;
            _customerLabel.Visibility = ViewStates.Invisible;
            _customerText.Visibility = ViewStates.Invisible;

            _batchLabel.Visibility = ViewStates.Invisible;
            _batchText.Visibility = ViewStates.Invisible;

            _serialLabel.Visibility = ViewStates.Invisible;
            _serialText.Visibility = ViewStates.Invisible;

            _ssccLabel.Visibility = ViewStates.Invisible;
            _ssccText.Visibility = ViewStates.Invisible;

            _gtinLabel.Visibility = ViewStates.Invisible;
            _gtinText.Visibility = ViewStates.Invisible;

            _expiryLabel.Visibility = ViewStates.Invisible;
            _expiryText.Visibility = ViewStates.Invisible;

            _attributeLabel.Visibility = ViewStates.Invisible;
            _attributeValue.Visibility = ViewStates.Invisible;

            _UNCodeLabel.Visibility = ViewStates.Invisible;
            _UNCodeValue.Visibility = ViewStates.Invisible;

            _handlingUnitLabel.Visibility = ViewStates.Invisible;
            _handlingUnit.Visibility = ViewStates.Invisible;

            _PutInstructionsLabel.Visibility = ViewStates.Invisible;
            _PutInstructionsValue.Visibility = ViewStates.Invisible;

            _prefLocationText.Text = string.Empty;

            _productCodeText.Text = string.Empty;
            _productDescText.Text = string.Empty;
            _quantityText.Text = string.Empty;
            _licenceText.Text = string.Empty;
            _customerText.Text = string.Empty;
            _batchText.Text = string.Empty;
            _serialText.Text = string.Empty;
            _ssccText.Text = string.Empty;
            _gtinLabel.Text = "GTIN:";
            _gtinText.Text = string.Empty;

            _quarantinedIcon.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Adds clearing of the response area and the entry to the product reset, and restores the
        /// "Scan Item" hint.
        /// </summary>
        private void ResetScanDetails()
        {
            ResetProductDetails();

            _responseImage.Visibility = ViewStates.Gone;
            _responseText.Visibility = ViewStates.Gone;
            _responseText.Text = string.Empty;

            _barcodeEntry.Text = string.Empty;
            _barcodeEntry.Hint = "Scan Item";
        }

        /// <summary>
        /// Clears the screen, turns scanning back on and closes any searching dialog.
        /// </summary>
        public void ResumeWorkFlow()
        {
            ResetScanDetails();
            EnableScanner();
            DismissSearchDialog();
        }

        /// <summary>
        /// Outcomes of AllocateAndConfirmPutDocketItemAsync. QueryServerAsync treats only Success
        /// as success and re-queries the scan only on StorageBinNotFound.
        /// </summary>
        private enum AllocateAndConfirmResult
        {
            DocketItemNotFound,
            StorageBinNotFound,
            FailedToUpdateDocketItem,
            FailedAllocation,
            AllocatedToDifferentLocation,
            FailedConfirmation,
            Success
        }
    }
}
