/*
 * Relocates warehouse stock from scans: the user scans or picks a license plate, consolidation or
 * product, may lower the quantity to move, then scans a destination bin to relocate it, or a new
 * pre-generated plate to split it. QueryBarcodeAsync decides what each scan means from shared
 * state: whether stock is selected, whether the quantity is below the stock total, and whether a
 * locked location is set. SearchBarcodeAsync feeds DisplayStockItemAsync, which builds the
 * selected UIStockToRelocate and the UOM list; RelocateStockItemAsync or HandleSplitAsync then
 * calls the services. After a relocation, the activity either returns a DTRelocationResult and
 * finishes, or resets after five seconds. The selection and the visible response survive
 * recreation through JSON in the saved-state bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.WMS;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations;
using Obdero.Client.Infrastructure.Services.Api.Products;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductUoms;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Stock.SplitStock;
using Obdero.ErpShared.Enums.Inventory.Product;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    /// <summary>
    /// AdjustPan pans the window so the focused entry stays visible when the soft keyboard opens,
    /// instead of resizing the layout.
    /// </summary>
    [Activity(Theme = "@style/ActivityTheme", Label = "RelocateActivity", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RelocateActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// Created in OnCreate and disposed at the end of OnDestroy. The three services below are
        /// resolved from it, so they must not be used after OnDestroy.
        /// </summary>
        private IServiceScope _scope;
        private ILicensePlateConsolidationService _licensePlateConsolidationService;
        private IProductService _productService;
        private IStockService _stockService;

        private TextView _heading;
        private ImageButton _clearButton;
        private TextView _origLocatiobLabel;
        private TextView _origLocationText;
        private TextView _productLabel;
        private TextView _productCodeText;
        private TextView _productDescText;
        private TextView _licenseLabel;
        private TextView _license;
        private TextView _customerLabel;
        private TextView _customer;
        private TextView _batchLabel;
        private TextView _batchText;
        private TextView _serialLabel;
        private TextView _serialText;
        private TextView _ssccLabel;
        private TextView _ssccText;
        private TextView _gtinLabel;
        private TextView _gtinText;
        private TextView _attributeLabel;
        private TextView _attributeValue;
        private TextView _UNCodeLabel;
        private TextView _UNCodeValue;
        private ImageView _responseImage;
        /// <summary>
        /// _responseImageId and _responseTextColorId track what the response views currently show,
        /// so OnSaveInstanceState can store them as resource ids.
        /// </summary>
        private int _responseImageId = Resource.Drawable.ic_success;
        private TextView _destinationLabel;
        private TextView _destinationText;
        private TextView _responseText;
        private ImageView _quarantinedIcon;
        private int _responseTextColorId = Resource.Color.black;
        private TextView _originQuantityLabel;
        private TextView _originQuantityValue;
        private TextView _originRemainingQuantityLabel;
        private TextView _originRemainingQuantityValue;
        private TextView _relocatedQuantityLabel;
        private TextView _relocatedQuantityValue;
        private TextView _quantityToRelocateLabel;
        private EditText _quantityToRelocateText;
        private Button _decrementQuantityButton;
        private Button _incrementQuantityButton;
        private EditText _pickPutUomText;
        /// <summary>
        /// The stock chosen for relocation, or null when nothing is selected. Most display and
        /// quantity methods dereference it without a check, so they must run only after
        /// DisplayStockItem has set it.
        /// </summary>
        private UIStockToRelocate _stockToRelocate;
        /// <summary>
        /// A blank value tells QueryBarcodeAsync that the next scan identifies stock rather than a
        /// destination. ResetScreen sets it to empty and a successful split sets it to null.
        /// </summary>
        private string _stockOriginalLocation;
        /// <summary>
        /// With a non-blank _lockedLocationFullName, relocation is confirmed by scanning the
        /// selected item a second time, and the stock goes to this bin.
        /// </summary>
        private int _lockedLocationId;
        private string _lockedLocationFullName;
        /// <summary>
        /// When false, a destination scan calls no relocation service and is reported as a success,
        /// so the caller only learns the chosen bin.
        /// </summary>
        private bool _performRelocationOnConfirm;
        /// <summary>
        /// When true, the first completed relocation returns a DTRelocationResult to the caller and
        /// finishes, instead of resetting after a delay.
        /// </summary>
        private bool _singleRelocation;
        /// <summary>
        /// When set, DisplayStockItem rejects any stock whose barcode differs from this number.
        /// After a split it is moved to the new plate.
        /// </summary>
        private string _preselectedLicensePlateNumber;
        private string _scanDestinationHint;
        /// <summary>
        /// One-shot timer that resets the screen five seconds after a completed relocation.
        /// ClearTimer cancels it at the start of every query.
        /// </summary>
        private Timer _timer;
        private TimerCallback _timerDelegate;
        /// <summary>
        /// Set after a failed relocation to the locked location, so the next scan of the same item
        /// is not taken as a confirmation and goes through the bin and stock lookups instead.
        /// </summary>
        private bool _locationLockRelocationFailed;

        /// <summary>
        /// Raised by ClearSelectedLocation only when its raiseEvent argument is true.
        /// </summary>
        public event EventHandler LocationUnlockedEvent;
        /// <summary>
        /// True once at least one handler is attached.
        /// </summary>
        public bool LocationUnLockedEventHandlerInitialised => LocationUnlockedEvent != null;
        private void OnLocationUnlockedEvent()
        {
            LocationUnlockedEvent?.Invoke(this, new EventArgs());
        }

        private const string _CUSTOM_HEADING_INTENT_KEY = "CustomHeading";
        /// <summary>
        /// Units offered in the UOM picker for single-plate stock. It starts as an empty array so
        /// it is never null, and the split remainder display reads it.
        /// </summary>
        private IReadOnlyCollection<UIProductUom> _productUoms = Array.Empty<UIProductUom>();
        private ProductUomAdapter _uomAdapter;
        /// <summary>
        /// Base units in one unit of the UOM selected in the quantity editor. The editor shows
        /// _baseQuantityToRelocate divided by this value.
        /// </summary>
        private int _selectedUomBaseConversion;
        /// <summary>
        /// Quantity to move, in base units. A value below the selected stock's BaseQuantity makes
        /// the next scan a split (see IsSplitRelocation).
        /// </summary>
        private int _baseQuantityToRelocate;
        private decimal _pickPutQuantity;

        /// <summary>
        /// Each extra is keyed by the name of the field it fills in OnCreate, except the heading,
        /// which has its own key. These defaults match the fallbacks OnCreate uses when an extra is
        /// absent.
        /// </summary>
        public static Intent CreateIntent(
            Context packageContext,
            string customHeading = null,
            string preselectedLicensePlateNumber = null,
            bool performRelocationOnConfirm = true,
            bool singleRelocation = false,
            string scanDestinationHint = "Scan Destination")
        {
            var intentData = new Intent(packageContext, typeof(RelocateActivity));
            intentData.PutExtra(_CUSTOM_HEADING_INTENT_KEY, customHeading);
            intentData.PutExtra(nameof(_preselectedLicensePlateNumber), preselectedLicensePlateNumber);
            intentData.PutExtra(nameof(_performRelocationOnConfirm), performRelocationOnConfirm);
            intentData.PutExtra(nameof(_singleRelocation), singleRelocation);
            intentData.PutExtra(nameof(_scanDestinationHint), scanDestinationHint);
            return intentData;
        }

        /// <summary>
        /// Reads the result that DisplayRelocateResponse puts in single-relocation mode. The as
        /// cast yields null when the extra is missing or of another type.
        /// </summary>
        public static DTRelocationResult GetResultData(Intent intent)
        {
            return intent.GetParcelableExtra(nameof(DTRelocationResult)) as DTRelocationResult;
        }

        /// <summary>
        /// Synchronous setup runs first, so the screen is already usable when the awaited
        /// preselected-stock lookup at the end completes.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _scope = Startup.CreateScope();
            _licensePlateConsolidationService = _scope.ServiceProvider.GetRequiredService<ILicensePlateConsolidationService>();
            _productService = _scope.ServiceProvider.GetRequiredService<IProductService>();
            _stockService = _scope.ServiceProvider.GetRequiredService<IStockService>();

            // Set the user interface content from the layout resource.
            SetContentView(Resource.Layout.activity_relocate);
            // The view fields are looked up before anything else, because ResetScreen and the
            // restore below write to them.
            CreateControlObjects();
            // The callback queries whatever text is in the entry box. RunOnUiThread is used
            // because QueryBarcodeAsync updates views.
            InitialiseAbstract(savedInstanceState, () =>
            {
                RunOnUiThread(async () => await QueryBarcodeAsync(_barcodeEntry.Text));
            });

            // Puts every view in the blank state before any restored values are shown.
            ResetScreen();

            if (savedInstanceState != null)
            {
                // The restored stock is shown before the Intent extras below are read, so the
                // preselected-plate check and the destination hint in DisplayStockItem still hold
                // their default values at this point.
                DisplaySavedInstanceState(savedInstanceState);
            }

            _performRelocationOnConfirm = Intent.GetBooleanExtra(nameof(_performRelocationOnConfirm), true);
            _singleRelocation = Intent.GetBooleanExtra(nameof(_singleRelocation), false);

            var customHeading = Intent.GetStringExtra(_CUSTOM_HEADING_INTENT_KEY);
            // A custom heading replaces the layout text. Without one, the heading is hidden when
            // the activity runs inside a parent activity, and otherwise left as laid out.
            if (!string.IsNullOrWhiteSpace(customHeading))
            {
                _heading.Text = customHeading;
            }
            else if (Parent != null)
            {
                _heading.Visibility = ViewStates.Gone;
            }

            // The ?? fallback covers an Intent built without CreateIntent, where this extra is
            // absent.
            _scanDestinationHint = Intent.GetStringExtra(nameof(_scanDestinationHint)) ?? "Scan Destination";
            _preselectedLicensePlateNumber = Intent.GetStringExtra(nameof(_preselectedLicensePlateNumber));
            // A preselected plate is looked up at once, so the screen opens with that stock
            // selected.
            if (!string.IsNullOrWhiteSpace(_preselectedLicensePlateNumber))
            {
                await DisplayPreselectedStockAsync(_preselectedLicensePlateNumber);
            }

            DebugLogWriter.Instance.WriteLog("RelocateActivity.OnCreate");
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            DebugLogWriter.Instance.WriteLog("RelocateActivity.ScreenRotation");

            if (_stockToRelocate != null)
            {
                // Only the selected stock is stored. The quantity being edited and any locked
                // location are not saved here, while the Intent flags are read again in OnCreate.
                outState.PutString(nameof(_stockToRelocate), JsonConvert.SerializeObject(_stockToRelocate));
            }

            // Response state is stored only while visible. DisplaySavedResponseText uses the
            // presence of the text key to decide whether to show it.
            if (_responseText.Visibility == ViewStates.Visible)
            {
                outState.PutString(nameof(_responseText), _responseText.Text);
                outState.PutInt(nameof(_responseImageId), _responseImageId);
                outState.PutInt(nameof(_responseTextColorId), _responseTextColorId);
            }
        }

        private void DisplaySavedInstanceState(Bundle savedInstanceState)
        {
            if (savedInstanceState.ContainsKey(nameof(_stockToRelocate)))
            {
                // Restored stock goes through DisplayStockItem, which also sets
                // _stockOriginalLocation and fills the product fields.
                _stockToRelocate = JsonConvert.DeserializeObject<UIStockToRelocate>(
                    savedInstanceState.GetString(nameof(_stockToRelocate)));

                DisplayStockItem(_stockToRelocate);
            }

            DisplaySavedResponseText(savedInstanceState);
        }

        private void DisplaySavedResponseText(Bundle savedInstanceState)
        {
            if (savedInstanceState.ContainsKey(nameof(_responseText)))
            {
                _responseImage.Visibility = ViewStates.Visible;
                _responseText.Visibility = ViewStates.Visible;
                _responseImageId = savedInstanceState.GetInt(nameof(_responseImageId));
                _responseImage.SetImageResource(_responseImageId);
                _responseTextColorId = savedInstanceState.GetInt(nameof(_responseTextColorId));
                HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
                _responseText.Text = savedInstanceState.GetString(nameof(_responseText));
                // The response is anchored below textView7 when no stock is shown and below
                // destinationLabel when stock is shown.
                var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
                if (_stockToRelocate == null)
                {
                    layoutParams.AddRule(LayoutRules.Below, Resource.Id.textView7);
                }
                else
                {
                    layoutParams.AddRule(LayoutRules.Below, Resource.Id.destinationLabel);
                }
            }
            else
            {
                _responseImage.Visibility = ViewStates.Gone;
                _responseText.Visibility = ViewStates.Gone;
            }
        }

        private void CreateControlObjects()
        {
            _heading = FindViewById<TextView>(Resource.Id.heading);
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            // Clears only the typed text. The selected stock and any locked location stay as they
            // are.
            _clearButton.Click += (a, d) => { _barcodeEntry.Text = ""; };

            _origLocationText = FindViewById<TextView>(Resource.Id.originalLocationText);
            _origLocatiobLabel = FindViewById<TextView>(Resource.Id.originalLocationLabel);
            _productLabel = FindViewById<TextView>(Resource.Id.productLabel);
            _productCodeText = FindViewById<TextView>(Resource.Id.productCode_Text);
            _productDescText = FindViewById<TextView>(Resource.Id.productDescription_Text);
            _licenseLabel = FindViewById<TextView>(Resource.Id.licenseLabel);
            _license = FindViewById<TextView>(Resource.Id.license);
            _customerLabel = FindViewById<TextView>(Resource.Id.customerLabel);
            _customer = FindViewById<TextView>(Resource.Id.customer);
            _batchLabel = FindViewById<TextView>(Resource.Id.batchLabel);
            _batchText = FindViewById<TextView>(Resource.Id.batchText);
            _serialLabel = FindViewById<TextView>(Resource.Id.serialLabel);
            _serialText = FindViewById<TextView>(Resource.Id.serialText);
            _ssccLabel = FindViewById<TextView>(Resource.Id.ssccLabel);
            _ssccText = FindViewById<TextView>(Resource.Id.ssccText);
            _gtinLabel = FindViewById<TextView>(Resource.Id.productGTIN_Label);
            _gtinText = FindViewById<TextView>(Resource.Id.productGTIN_Text);
            _attributeLabel = FindViewById<TextView>(Resource.Id.attributeLabel);
            _attributeValue = FindViewById<TextView>(Resource.Id.attributeValue);
            _UNCodeLabel = FindViewById<TextView>(Resource.Id.UNCodeLabel);
            _UNCodeValue = FindViewById<TextView>(Resource.Id.UNCodeValue);
            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _destinationLabel = FindViewById<TextView>(Resource.Id.destinationLabel);
            _destinationText = FindViewById<TextView>(Resource.Id.destinationText);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
            _quarantinedIcon = FindViewById<ImageView>(Resource.Id.quarantinedIcon);

            _originQuantityLabel = FindViewById<TextView>(Resource.Id.originQuantityLabel);
            _originQuantityValue = FindViewById<TextView>(Resource.Id.originQuantityValue);
            _originRemainingQuantityLabel = FindViewById<TextView>(Resource.Id.originRemainingQuantityLabel);
            _originRemainingQuantityValue = FindViewById<TextView>(Resource.Id.originRemainingQuantityValue);
            _relocatedQuantityLabel = FindViewById<TextView>(Resource.Id.relocatedQuantityLabel);
            _relocatedQuantityValue = FindViewById<TextView>(Resource.Id.relocatedQuantityValue);
            _quantityToRelocateLabel = FindViewById<TextView>(Resource.Id.quantityToRelocateLabel);
            _quantityToRelocateText = FindViewById<EditText>(Resource.Id.quantityToRelocateEntry);
            _decrementQuantityButton = FindViewById<Button>(Resource.Id.decrementQuantityButton);
            _incrementQuantityButton = FindViewById<Button>(Resource.Id.incrementQuantityButton);
            _pickPutUomText = FindViewById<EditText>(Resource.Id.pickPutUomText);

            _quantityToRelocateText.TextChanged += QuantityToRelocateText_TextChanged;
            _decrementQuantityButton.Click += DecrementQuantityButton_Click;
            _incrementQuantityButton.Click += IncrementQuantityButton_Click;
            _pickPutUomText.Click += PickPutUomText_Click;
        }

        /// <summary>
        /// Cancels the pending reset, detaches handlers, logs the close and clears the selection.
        /// The service scope is disposed last.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestoryAbstract();
            ClearTimer();
            _timerDelegate = null;
            _quantityToRelocateText.TextChanged -= QuantityToRelocateText_TextChanged;
            _pickPutUomText.Click -= PickPutUomText_Click;

            // Writes a log entry for the closed screen, passing false as its second argument.
            RestServiceFunctions ws = new RestServiceFunctions();
            ws.LogInformation("Relocation Closed", false);

            _stockToRelocate = null;

            _scope.Dispose();
        }

        /// <summary>
        /// Run on its own, this screen receives the plate chosen on RelocateLocationActivity; in
        /// the tabs, the parent activity receives it.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Request code 1 matches the StartActivityForResult call in SearchBarcodeAsync.
            // Cancelled or other results are ignored.
            if (requestCode == 1 && resultCode == Result.Ok)
            {
                await SetSelectedLicensePlateAsync(data.GetStringExtra("licensePlate"));
            }
        }

        /// <summary>
        /// Puts the plate number in the entry box and runs it through QueryBarcodeAsync as if it
        /// had been scanned. A null or empty number does nothing.
        /// </summary>
        public async Task SetSelectedLicensePlateAsync(string licensePlateNumber)
        {
            if (!string.IsNullOrEmpty(licensePlateNumber))
            {
                _barcodeEntry.Text = licensePlateNumber;
                RestServiceFunctions ws = new RestServiceFunctions();
                ws.LogInformation($"Relocate Scan - Licence '{licensePlateNumber}' selected from stocklist", true);

                await QueryBarcodeAsync(licensePlateNumber);
            }
        }

        /// <summary>
        /// Checks state in this order: no stock selected means a stock lookup; a quantity below the
        /// total means a split; no locked location means the scan is tried as a destination bin,
        /// then as new stock; with a locked location, the same item again confirms, otherwise a
        /// matched bin, new stock or a bin-name check is tried in turn. allowSplit false is passed
        /// only after a split.
        /// </summary>
        private async Task QueryBarcodeAsync(string barcode, bool allowSplit = true)
        {
            // The response is cleared only when allowSplit is true, so the split success message
            // survives the follow-up query for the new plate.
            HideDestinationFields(allowSplit);
            HideSoftInput();
            DisableScanner();
            ShowSearchingDialog();
            // Stops a pending five-second reset so it cannot blank the screen in the middle of
            // this query.
            ClearTimer();

            // A blank original location means no stock is selected yet.
            if (string.IsNullOrWhiteSpace(_stockOriginalLocation))
            {
                var searchResult = await SearchBarcodeAsync(barcode);
                await DisplayStockItemAsync(searchResult.Stock, searchResult.Consolidation, searchResult.Error, allowSplit);
            }
            else if (IsSplitRelocation())
            {
                await HandleSplitAsync(barcode);
            }
            else if (string.IsNullOrWhiteSpace(_lockedLocationFullName))
            {
                // Relocate by hand, try to match as location first.
                var destinationLocation = await GetDestinationBinFromNumberAsync(barcode);

                // The ?. turns a null response into no match. Only a positive bin id counts as a
                // location.
                if( destinationLocation?.StorageBinId > 0 )
                {
                    // Relocate stock
                    await RelocateStockItemAsync(destinationLocation.StorageBinId, destinationLocation.fullName);
                }
                else
                {
                    // Try SSCC, Serial, Batch, etc. as barcode
                    var searchResult = await SearchBarcodeAsync(barcode);

                    // allowSplit takes its default of true here, so newly scanned stock gets the
                    // quantity editor.
                    await DisplayStockItemAsync(searchResult.Stock, searchResult.Consolidation, searchResult.Error);
                }
            }
            else
            {
                // Relocate by gun
                var searchResult = await SearchBarcodeAsync(barcode);
                // This is the consolidation number when the search matched one, otherwise the
                // first line's plate number. Comparing it with the selected barcode is how a
                // confirmation scan is detected.
                string scannedNumber = GetScannedNumber(searchResult.Stock, searchResult.Consolidation);

                // Example: plate LP1 is selected and bin A1 is locked; scanning LP1 again
                // relocates it to A1. After a failed attempt, the flag skips this branch once, so
                // the same scan falls through to the lookups below.
                if (_stockToRelocate.Barcode?.Equals(scannedNumber, StringComparison.CurrentCultureIgnoreCase) == true && !_locationLockRelocationFailed)
                {
                    await RelocateStockItemAsync(_lockedLocationId, _lockedLocationFullName);
                }
                else
                {
                    // Any non-confirming scan clears the failure flag, so a later scan of the item
                    // can confirm again.
                    _locationLockRelocationFailed = false;

                    // A search that matched a storage bin relocates the selected stock there, even
                    // though another location is locked.
                    if(searchResult.StorageBin != null)
                    {
                        // Found location
                        await RelocateStockItemAsync(searchResult.StorageBin.Id, searchResult.StorageBin.FullName);
                    }
                    else if (searchResult.Stock != null)
                    {
                        await DisplayStockItemAsync(searchResult.Stock, searchResult.Consolidation, searchResult.Error);
                    }
                    else
                    {
                        // As a last resort, the scan is checked as a location name, the same check
                        // used for manual relocation.
                        var destinationBin = await GetDestinationBinFromNumberAsync(barcode);
                        int destinationStorageBinId = destinationBin?.StorageBinId ?? 0;

                        if (destinationStorageBinId > 0)
                        {
                            await RelocateStockItemAsync(destinationStorageBinId, destinationBin.fullName);
                        }
                        else
                        {
                            DisplayResponseError($"Barcode or Location [{barcode}] was not found");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits _baseQuantityToRelocate base units onto the scanned plate, which must carry the
        /// warehouse's pre-generated prefix. On success, the new plate is looked up and selected
        /// without the quantity editor, so the next scan is its destination.
        /// </summary>
        private async Task HandleSplitAsync(string barcode)
        {
            // The prefix is built from the current warehouse id, so warehouse 7 gives JP7X. The
            // comparison below ignores case.
            string legacyWarehouseLicensePlatePrefix = $"JP{Database.Instance.WarehouseId}X";

            if (barcode.StartsWith(legacyWarehouseLicensePlatePrefix, StringComparison.CurrentCultureIgnoreCase))
            {
                // Only the first selected plate id is used as the source of the split.
                var result = await _stockService.SplitStockAsync(_stockToRelocate.LicensePlateIds.First(), _baseQuantityToRelocate, barcode);
                if (result.HasSucceeded)
                {
                    DismissSearchDialog();
                    ShowSuccessResponse("LPN successfully split");
                    // Clearing the original location makes the follow-up query treat the new plate
                    // as a fresh stock lookup.
                    _stockOriginalLocation = null;
                    if (!string.IsNullOrWhiteSpace(_preselectedLicensePlateNumber))
                    {
                        // The preselected number moves to the new plate, so DisplayStockItem's
                        // check accepts the newly split stock.
                        _preselectedLicensePlateNumber = barcode;
                    }
                    // allowSplit false keeps the success message visible and hides the quantity
                    // editor for the new plate.
                    await QueryBarcodeAsync(barcode, false);
                }
                else
                {
                    // The failure header comes first, followed by one service error per line.
                    DisplayResponseError(string.Join(System.Environment.NewLine, result.Errors.Prepend("Failed to split License Plate")));
                }
            }
            else
            {
                // This alert may be visible to the user when scanning an invalid code for a split relocation.
                DisplayResponseError($"[{barcode}] is not a valid pre-generated license plate");
                // The rejected code is cleared from the entry, while the split quantity and the
                // selected stock stay as they are.
                _barcodeEntry.Text = string.Empty;
            }
        }

        /// <summary>
        /// The consolidation number comes first, then the first line's plate number. The result is
        /// null when both stock and consolidation are null.
        /// </summary>
        private string GetScannedNumber(IEnumerable<DTDetailedStockOnHand> stock,
            DTStockSearchConsolidation consolidation)
        {
            return consolidation?.Number ?? stock?.FirstOrDefault()?.LicensePlate.Number;
        }

        /// <summary>
        /// Looks the destination up again by full name only to learn its storage type. The service
        /// call is skipped and success is reported when _performRelocationOnConfirm is false or the
        /// bin is a quarantine bin. A consolidation moves as a whole by its id; otherwise only the
        /// first plate id is sent.
        /// </summary>
        private async Task RelocateStockItemAsync(int destinationStorageBinId, string destinationBinFullName)
        {
            IResult result = null;
            var destinationBin = await GetDestinationBinFromNumberAsync(destinationBinFullName);
            // A null bin lookup compares as not quarantine, so the relocation still proceeds.
            if (_performRelocationOnConfirm && destinationBin?.storageType != StorageType.Quarantine)
            {
                if (_stockToRelocate.ConsolidationId != null)
                {
                    result = await _licensePlateConsolidationService.RelocateConsolidationAsync(
                        _stockToRelocate.ConsolidationId.Value,
                        destinationStorageBinId);
                }
                else
                {
                    var request = new DTRelocateStockRequest();
                    var fromLicensePlate = _stockToRelocate.LicensePlateIds.FirstOrDefault();
                    request.StockToRelocate = new[]
                    {
                        new DTStockToRelocate
                        {
                            LicensePlateId = fromLicensePlate,
                            DestinationBinId = destinationStorageBinId
                        }
                    };
                    result = await _stockService.RelocateStockAsync(request);
                }
            }
            else
            {
                result = DTResult.Succeed();
            }

            // Set only when the call failed while a locked location id is positive. A success,
            // real or skipped, clears it.
            _locationLockRelocationFailed = !result.HasSucceeded && _lockedLocationId > 0;

            // The outcome updates views, so it is posted with RunOnUiThread.
            RunOnUiThread(() =>
            {
                if (result.HasSucceeded)
                {
                    DisplayRelocateResponse(destinationStorageBinId, destinationBinFullName,
                        destinationBin?.storageType);
                }
                else
                {
                    // Errors are joined with commas. The attempted bin is passed so the
                    // destination row shows it next to the error.
                    DisplayResponseError(string.Join(",", result.Errors), destinationBinFullName);
                }
            });
        }

        /// <summary>
        /// Callers treat a null result, or a StorageBinId of zero or less, as no matching location.
        /// </summary>
        private async Task<VELVATRO.DTO.SmartSCAN.WMS.DTOCheckWmsLocationResponse> GetDestinationBinFromNumberAsync(string barcode)
        {
            var ws = new RestServiceFunctions();
            var destinationBin = await ws.CheckWHLocationName(barcode);
            return destinationBin;
        }

        /// <summary>
        /// Searches stock, then loads detailed stock for every matched plate in the current
        /// warehouse as of now. If several lines come back and a product matched, a plate picker
        /// opens and nothing is returned. If a consolidation or bin matched, all lines are returned
        /// as a group. Otherwise only the first line is returned. Failures come back as a
        /// comma-joined Error.
        /// </summary>
        private async Task<BarcodeSearchResult> SearchBarcodeAsync(string barcode)
        {
            var stockSearchResult = await HelperFunctions.SearchStockAsync(_stockService, barcode);

            IEnumerable<DTDetailedStockOnHand> detailedStock = null;
            DTStockSearchConsolidation consolidation = null;
            DTStockSearchStorageBin storageBin = null;
            var errors = "";

            if (stockSearchResult.HasSucceeded)
            {
                var licensePlateIdList = stockSearchResult.Value.Stock
                    .Select(s => s.LicensePlateId);

                _pickPutQuantity = stockSearchResult.Value.Stock.Select(s => s.PickPutQuantity).FirstOrDefault();

                // An empty plate list is reported as not found, quoting the text in the entry box.
                if (licensePlateIdList.Any())
                {
                    var result = await _stockService.GetDetailedStockOnHandAsync(
                        warehouseIds: new[] { Database.Instance.WarehouseId },
                        licensePlateIds: licensePlateIdList,
                        asAtDate: DateTimeOffset.Now);
                    if (result.HasSucceeded)
                    {
                        // Several lines for a matched product means the user has to choose one.
                        // The lines are handed over through Database.Instance.StockList, and the
                        // chosen plate returns through OnActivityResult or through the parent
                        // activity.
                        if (result.Value.DetailedStockOnHand.Count > 1 &&
                            stockSearchResult.Value.MatchedProducts?.Any() == true)
                        {
                            // Stock, consolidation and error all stay unset on this path, so
                            // DisplayStockItemAsync shows nothing while the picker is open.
                            var matchedProduct = stockSearchResult.Value.MatchedProducts.First();
                            Database.Instance.StockList = result.Value.DetailedStockOnHand.ToList();
                            var intent = new Intent(this, typeof(RelocateLocationActivity));
                            RelocateLocationActivity.PutIntentData(intent, barcode, matchedProduct.Code,
                                matchedProduct.Description, matchedProduct.Gtin8, matchedProduct.Gtin13,
                                matchedProduct.Gtin14);
                            (Parent ?? this).StartActivityForResult(intent, 1);
                            OverridePendingTransition(Resource.Animation.pop_in, Resource.Animation.pop_out);
                        }
                        else if (stockSearchResult.Value.MatchedConsolidations?.Any() == true
                                 || stockSearchResult.Value.MatchedStorageBins?.Any() == true)
                        {
                            // We have a consolidation number or location match, thus groupable for relocation.
                            detailedStock = result.Value.DetailedStockOnHand;
                            // One of these two collections may be null, since the condition only
                            // proves one has items. Both are read null-safely.
                            consolidation = stockSearchResult.Value.MatchedConsolidations?.FirstOrDefault();
                            // With a bin match and no consolidation, every line is returned, and
                            // RelocateStockItemAsync then uses the first plate id.
                            storageBin = stockSearchResult.Value.MatchedStorageBins?.FirstOrDefault();
                        }
                        else
                        {
                            // Take(1) keeps a single line, so only the first plate is selected.
                            detailedStock = result.Value.DetailedStockOnHand.Take(1);
                        }
                    }
                    else
                    {
                        errors = string.Join(",", result.Errors);
                    }
                }
                else
                {
                    errors = $"Barcode or Location [{_barcodeEntry.Text}] was not found";
                }
            }
            else
            {
                // A failed search returns its errors joined with commas and no stock.
                errors = string.Join(",", stockSearchResult.Errors);
            }

            return new BarcodeSearchResult
            {
                Stock = detailedStock,
                Consolidation = consolidation,
                StorageBin = storageBin,
                Error = errors
            };
        }

        /// <summary>
        /// Shows the text in red with the error icon, plays the negative beep and logs it, then
        /// anchors the response under the entry box. The destination row is shown only when stock
        /// is selected and a destination is given. The ids are stored for OnSaveInstanceState.
        /// </summary>
        private void DisplayResponseError(string errorText, string destination = "")
        {
            DismissSearchDialog();
            PlaySound.PlayNotification(this, Resource.Raw.negative_beep);
            var message = $"Relocate Item Error:{errorText}";
            DebugLogWriter.Instance.WriteLog(message);

            _responseText.Visibility = ViewStates.Visible;
            _responseText.Text = errorText;
            _responseImage.Visibility = ViewStates.Visible;
            _responseImageId = Resource.Drawable.ic_error;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.red;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);

            if (_stockToRelocate != null && !string.IsNullOrEmpty(destination))
            {
                _destinationLabel.Visibility = ViewStates.Visible;
                _destinationText.Visibility = ViewStates.Visible;
                _destinationText.Text = destination;
            }

            var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, Resource.Id.barcodeEntryBox);
        }

        /// <summary>
        /// Builds a UIStockToRelocate from search output. For a single plate it fetches the UOM
        /// list and uses that plate's base quantity. For a consolidation it sums every line and
        /// writes a summary. A failed UOM fetch shows its errors instead of the stock. Null stock
        /// shows a non-blank error, or nothing at all.
        /// </summary>
        private async Task DisplayStockItemAsync(IEnumerable<DTDetailedStockOnHand> stock,
            DTStockSearchConsolidation consolidation, string error, bool allowSplit = true)
        {
            if (stock != null && stock.Any())
            {
                var firstStock = stock.First();

                IResult<IEnumerable<DTProductUom>> uomResult = null;
                string quantitySummary;
                if (consolidation == null)
                {
                    quantitySummary = HelperFunctions.GetQuantitySummary(firstStock);

                    // Stock with a measure UOM offers only that unit. Otherwise the product's UOMs
                    // for the pick-put config set are fetched.
                    if (firstStock.MeasureUom != null)
                    {
                        _productUoms = new[]
                        {
                            new UIProductUom
                            {
                                Id = firstStock.MeasureUom.Id,
                                Name = firstStock.MeasureUom.Name,
                                BaseConversion = firstStock.MeasureUom.BaseFactor
                            }
                        };
                    }
                    else
                    {
                        uomResult = await _productService.GetProductUomsByConfigSetAsync(firstStock.Product.Id,
                            firstStock.PickPutProductUom.ConfigSetId);
                        if (uomResult.HasSucceeded)
                        {
                            // UOMs larger than the stock are dropped. With 30 base units and Each
                            // (1), Box (12), Pallet (48), only Each and Box stay.
                            _productUoms = uomResult.Value
                                .Where(productUom => productUom.BaseConversion <= firstStock.BaseQuantity)
                                .Select(productUom => new UIProductUom
                                {
                                    Id = productUom.Id,
                                    Name = productUom.Name,
                                    BaseConversion = productUom.BaseConversion
                                })
                                .ToArray();
                        }
                    }

                    CreateUomDataAdapter(_productUoms);
                    _baseQuantityToRelocate = firstStock.BaseQuantity;
                }
                else
                {
                    // Example: three lines of 10, 20 and 5 base units give 35, shown as
                    // "Consolidation of 3 LPs (...)".
                    var baseQuantity = stock.Sum(e => e.BaseQuantity);
                    var consolidationQuantitySummary = HelperFunctions.GetQuantitySummary(baseQuantity,
                        firstStock.PickPutProductUom.Id, firstStock.HandlingProductUom.Id,
                        firstStock.MeasureUom?.Id, firstStock.PickPutProductUom.BaseConversion,
                        firstStock.HandlingProductUom.BaseConversion,
                        firstStock.MeasureUom?.BaseFactor, firstStock.PickPutProductUom.Name,
                        firstStock.HandlingProductUom.Name,
                        firstStock.MeasureUom?.Name);
                    quantitySummary =
                        $"Consolidation of {stock.Count()} LPs ({consolidationQuantitySummary})";
                    _baseQuantityToRelocate = baseQuantity;
                }

                // uomResult is non-null only when UOMs were fetched, so consolidations and
                // measure-UOM stock always reach the else branch.
                if (uomResult != null && !uomResult.HasSucceeded)
                {
                    DisplayResponseError(string.Join(System.Environment.NewLine, uomResult.Errors));
                }
                else
                {
                    // LicensePlateIds keeps the plate id of every line. Product, owner and
                    // location details are copied from the first line only.
                    var stockToRelocate = new UIStockToRelocate
                    {
                        Barcode = GetScannedNumber(stock, consolidation),
                        ConsolidationId = consolidation?.Id,
                        LicensePlateIds = stock.Select(f => f.LicensePlate.Id).ToList(),
                        BaseQuantity = _baseQuantityToRelocate,
                        PickPutProductUomId = firstStock.PickPutProductUom.Id,
                        PickPutProductUomBaseConversion = firstStock.PickPutProductUom.BaseConversion,
                        PickPutProductUomName = firstStock.PickPutProductUom.Name,
                        MeasureUomId = firstStock.MeasureUom?.Id,
                        MeasureUomBaseConversion = firstStock.MeasureUom?.BaseFactor,
                        MeasureUomName = firstStock.MeasureUom?.Name,
                        QuantitySummary = quantitySummary,
                        OriginalStorageBinFullName = firstStock?.StorageBin.FullName,
                        ProductCode = firstStock.Product.Code,
                        ProductDescription = firstStock.Product?.Description,
                        ProductAttribute = firstStock.Product?.Attribute,
                        ProductGtin8 = firstStock.Product.Gtin8,
                        ProductGtin13 = firstStock.Product.Gtin13,
                        ProductGtin14 = firstStock.Product.Gtin14,
                        ProductDangerousGoodsUNCode = firstStock.Product?.DangerousGoodsUNCode,
                        AccountOwnerName = firstStock.AccountOwner.Name,
                        Batch = firstStock.Batch,
                        Serial = firstStock.Serial,
                        Sscc = firstStock.Sscc,
                        StockQuarantined = firstStock.LicensePlate.Quarantined,
                        LocationQuarantined = firstStock.StorageBin.Quarantined
                    };

                    // allowSplit is passed on so stock shown after a split keeps the quantity
                    // editor hidden.
                    DisplayStockItem(stockToRelocate, allowSplit);
                }
            }
            else if (!string.IsNullOrWhiteSpace(error))
            {
                DisplayResponseError(error);
            }
            else if (stock != null && !stock.Any())
            {
                // An empty list with no error message shows a fixed "No results found" text.
                DisplayResponseError("No results found");
            }
        }

        /// <summary>
        /// Clears the entry, closes the searching dialog and re-enables the scanner before the
        /// preselected check, so a rejected selection still leaves scanning active and keeps the
        /// current selection.
        /// </summary>
        private void DisplayStockItem(UIStockToRelocate stockToRelocate, bool allowSplit = true)
        {
            _barcodeEntry.Text = string.Empty;

            DismissSearchDialog();
            EnableScanner();

            if (!string.IsNullOrWhiteSpace(_preselectedLicensePlateNumber) &&
                !stockToRelocate.Barcode.Equals(_preselectedLicensePlateNumber, StringComparison.CurrentCultureIgnoreCase))
            {
                DisplayResponseError("Cannot select a different LPN. Please scan a location.");
                return;
            }

            // Setting the original location here moves QueryBarcodeAsync out of its stock-lookup
            // branch for the next scan.
            _stockToRelocate = stockToRelocate;
            _stockOriginalLocation = _stockToRelocate.OriginalStorageBinFullName;
            DisplayProduct(allowSplit);
            DebugLogWriter.Instance.WriteLog($"CheckStock {_stockToRelocate.Barcode} SUCCESS. CurrentLocation:{_stockOriginalLocation}");
        }

        /// <summary>
        /// System.Threading.Timer calls this on a thread-pool thread, so the reset is posted to the
        /// UI thread.
        /// </summary>
        void OnTimerTick(object state)
        {
            ClearTimer();

            RunOnUiThread(() => { ResetScreen(); });
        }

        /// <summary>
        /// Stops and disposes any pending timer. It does nothing to the timer when none is pending.
        /// </summary>
        private void ClearTimer()
        {
            if (_timer != null)
            {
                // Change with Infinite stops further callbacks before the timer is disposed.
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
                _timer.Dispose();
                _timer = null;
            }

            _timerDelegate = null;
        }

        /// <summary>
        /// Shows the destination and the moved quantity. In single-relocation mode it returns a
        /// DTRelocationResult and finishes. Otherwise it shows success and schedules ResetScreen
        /// after five seconds, and the relocated stock stays selected until then.
        /// </summary>
        private void DisplayRelocateResponse(int destinationStorageBinId, string destinationStorageBinFullName,
            StorageType? storageType)
        {
            DismissSearchDialog();

            _barcodeEntry.Text = "";
            _destinationLabel.Visibility = ViewStates.Visible;
            _destinationText.Visibility = ViewStates.Visible;
            _destinationText.Text = destinationStorageBinFullName;
            _relocatedQuantityLabel.Visibility = ViewStates.Visible;
            _relocatedQuantityValue.Visibility = ViewStates.Visible;
            _relocatedQuantityValue.Text = _stockToRelocate.QuantitySummary;
            DebugLogWriter.Instance.WriteLog(
                $"Relocate {_stockToRelocate.Barcode} to {destinationStorageBinFullName} COMPLETED");

            if (_singleRelocation)
            {
                var data = new Intent();
                // RelocationPerformed copies _performRelocationOnConfirm. StorageType lets the
                // caller see a quarantine destination, where RelocateStockItemAsync made no
                // service call.
                data.PutExtra(nameof(DTRelocationResult), new DTRelocationResult
                {
                    RelocationPerformed = _performRelocationOnConfirm,
                    LicensePlateIds = _stockToRelocate.LicensePlateIds.ToArray(),
                    LicensePlateNumbers = new string[] { string.Empty },
                    StorageBinId = destinationStorageBinId,
                    StorageBinFullName = destinationStorageBinFullName,
                    StorageType = storageType
                });
                SetResult(Android.App.Result.Ok, data);
                Finish();
                OverridePendingTransition(Resource.Animation.pop_in, Resource.Animation.pop_out);
            }
            else
            {
                ShowSuccessResponse("RELOCATION COMPLETED");
                // Clear destination details in 5-secs.
                _timerDelegate = OnTimerTick;
                // Due in 5000 ms with an Infinite period, so the timer fires once.
                _timer = new Timer(_timerDelegate, null, 5000, Timeout.Infinite);
                _barcodeEntry.Hint = "Scan Item";
            }
        }

        /// <summary>
        /// Plays the beep and shows the text in black with the success icon, anchored under the
        /// entry box. The ids are stored for OnSaveInstanceState.
        /// </summary>
        private void ShowSuccessResponse(string text)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beep);
            _responseText.Text = text;
            _responseText.Visibility = ViewStates.Visible;
            _responseImage.Visibility = ViewStates.Visible;
            var layoutParams = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, Resource.Id.barcodeEntryBox);
            _responseImageId = Resource.Drawable.ic_success;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.black;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
        }

        /// <summary>
        /// Shows the selected stock and sets the quantity editor to the whole stock, in the measure
        /// UOM if there is one, else in the pick-put UOM. The editor is shown only for
        /// non-consolidated stock when allowSplit is true. Attribute and UN code rows appear only
        /// when they have values.
        /// </summary>
        void DisplayProduct(bool allowSplit)
        {
            // UpdateQuantityToRelocate below rewrites this hint, using the same locked-location
            // rule unless the quantity makes a split.
            if (!string.IsNullOrWhiteSpace(_lockedLocationFullName))
            {
                _barcodeEntry.Hint = "Scan Item again to Confirm";
            }
            else
            {
                _barcodeEntry.Hint = _scanDestinationHint;
            }

            _barcodeEntry.Text = "";
            _origLocatiobLabel.Visibility = ViewStates.Visible;
            _productLabel.Visibility = ViewStates.Visible;
            _licenseLabel.Visibility = ViewStates.Visible;
            _license.Visibility = ViewStates.Visible;
            _customerLabel.Visibility = ViewStates.Visible;
            _customer.Visibility = ViewStates.Visible;
            _originQuantityLabel.Visibility = ViewStates.Visible;
            _batchLabel.Visibility = ViewStates.Visible;
            _serialLabel.Visibility = ViewStates.Visible;
            _ssccLabel.Visibility = ViewStates.Visible;
            _gtinLabel.Visibility = ViewStates.Visible;

            if (_stockToRelocate != null)
            {
                if (!string.IsNullOrEmpty(_stockToRelocate.ProductAttribute))
                {
                    _attributeLabel.Visibility = ViewStates.Visible;
                    _attributeValue.Visibility = ViewStates.Visible;
                    _attributeValue.Text = _stockToRelocate.ProductAttribute;
                }

                if (!string.IsNullOrEmpty(_stockToRelocate.ProductDangerousGoodsUNCode))
                {
                    _UNCodeLabel.Visibility = ViewStates.Visible;
                    _UNCodeValue.Visibility = ViewStates.Visible;
                    _UNCodeValue.Text = _stockToRelocate.ProductDangerousGoodsUNCode;
                }
            }

            HideDestinationFields(allowSplit);
            _origLocationText.Text = _stockOriginalLocation;
            // The product code is shown in parentheses beside the description.
            _productCodeText.Text = $"({_stockToRelocate.ProductCode})";
            _productDescText.Text = _stockToRelocate.ProductDescription;
            _license.Text = _stockToRelocate.Barcode;
            _customer.Text = _stockToRelocate.AccountOwnerName;
            _originQuantityValue.Text = _stockToRelocate.QuantitySummary;
            _batchText.Text = _stockToRelocate.Batch;
            _serialText.Text = _stockToRelocate.Serial;
            _ssccText.Text = _stockToRelocate.Sscc;

            DisplayGTIN(_stockToRelocate);

            // Without a measure UOM the whole quantity is floored to full pick-put units. Example:
            // 25 base units with a pick-put conversion of 10 gives 2.5, floored to 2 (20 base
            // units). That is below 25, so the screen starts in split mode.
            UpdateQuantityToRelocate(
                _stockToRelocate.BaseQuantity,
                _stockToRelocate.MeasureUomBaseConversion ?? _stockToRelocate.PickPutProductUomBaseConversion);
            // The UOM name shown matches the conversion chosen in the call above.
            _pickPutUomText.Text = _stockToRelocate.MeasureUomName ?? _stockToRelocate.PickPutProductUomName;

            // The editor is hidden for consolidations and for stock shown after a split.
            UpdateSplitQuantityUIVisibility(_stockToRelocate.ConsolidationId == null && allowSplit);

            HelperFunctions.UpdateQuarantinedIcon(_quarantinedIcon, _stockToRelocate.StockQuarantined, _stockToRelocate.LocationQuarantined);
            PlaySound.PlayNotification(this, Resource.Raw.beep);
        }

        /// <summary>
        /// Shows only the first non-blank code, checking GTIN8, then GTIN13, then GTIN14. With
        /// none, the row keeps whatever ResetScreen left in it.
        /// </summary>
        private void DisplayGTIN(UIStockToRelocate stock)
        {
            if (!string.IsNullOrWhiteSpace(stock.ProductGtin8))
            {
                _gtinLabel.Text = "GTIN8:";
                _gtinText.Text = stock.ProductGtin8;
            }
            else if (!string.IsNullOrWhiteSpace(stock.ProductGtin13))
            {
                _gtinLabel.Text = "GTIN13:";
                _gtinText.Text = stock.ProductGtin13;
            }
            else if (!string.IsNullOrWhiteSpace(stock.ProductGtin14))
            {
                _gtinLabel.Text = "GTIN14:";
                _gtinText.Text = stock.ProductGtin14;
            }
        }

        /// <summary>
        /// Hides and blanks the destination and relocated-quantity rows. The response row is also
        /// cleared unless hideResponse is false.
        /// </summary>
        void HideDestinationFields(bool hideResponse = true)
        {
            _destinationLabel.Visibility = ViewStates.Gone;
            _destinationText.Visibility = ViewStates.Gone;
            _relocatedQuantityLabel.Visibility = ViewStates.Gone;
            _relocatedQuantityValue.Visibility = ViewStates.Gone;
            _destinationText.Text = "";
            _relocatedQuantityValue.Text = "";

            if (hideResponse)
            {
                _responseText.Visibility = ViewStates.Gone;
                _responseImage.Visibility = ViewStates.Gone;
                _responseText.Text = "";
            }
        }

        /// <summary>
        /// Returns to the waiting-for-item state. Labels are set Invisible, so they keep their
        /// layout space; texts are blanked and the quantity editor is hidden. _stockToRelocate and
        /// the original location are cleared, so the next scan is a stock lookup. Any locked
        /// location is kept.
        /// </summary>
        void ResetScreen()
        {
            _barcodeEntry.Hint = "Scan Item";
            _origLocatiobLabel.Visibility = ViewStates.Invisible;
            _productLabel.Visibility = ViewStates.Invisible;
            _licenseLabel.Visibility = ViewStates.Invisible;
            _license.Visibility = ViewStates.Invisible;
            _customerLabel.Visibility = ViewStates.Invisible;
            _customer.Visibility = ViewStates.Invisible;
            _originQuantityLabel.Visibility = ViewStates.Invisible;
            _originRemainingQuantityLabel.Visibility = ViewStates.Invisible;
            _batchLabel.Visibility = ViewStates.Invisible;
            _serialLabel.Visibility = ViewStates.Invisible;
            _ssccLabel.Visibility = ViewStates.Invisible;
            _gtinLabel.Visibility = ViewStates.Invisible;
            _attributeLabel.Visibility = ViewStates.Invisible;
            _UNCodeLabel.Visibility = ViewStates.Invisible;

            // The default argument also clears the response row.
            HideDestinationFields();
            UpdateSplitQuantityUIVisibility(false);

            _barcodeEntry.Text = "";
            _origLocationText.Text = "";
            _productCodeText.Text = "";
            _productDescText.Text = "";
            _license.Text = "";
            _customer.Text = "";
            _batchText.Text = "";
            _serialText.Text = "";
            _originQuantityValue.Text = "";
            _originRemainingQuantityValue.Text = "";
            _ssccText.Text = "";
            _gtinText.Text = "";
            _gtinLabel.Text = "";
            _attributeValue.Text = "";
            _UNCodeValue.Text = "";
            _stockOriginalLocation = "";
            _quarantinedIcon.Visibility = ViewStates.Gone;

            _stockToRelocate = null;
        }

        /// <summary>
        /// ConfigureAwait(false) lets the continuation run off the UI thread, so the display step
        /// is posted back with RunOnUiThread.
        /// </summary>
        private async Task DisplayPreselectedStockAsync(string licensePlateNumber)
        {
            var searchResult = await SearchBarcodeAsync(licensePlateNumber).ConfigureAwait(false);
            RunOnUiThread(async () => { await DisplayStockItemAsync(searchResult.Stock, searchResult.Consolidation, searchResult.Error); });
        }

        /// <summary>
        /// Locks a destination bin. An empty name leaves the current lock unchanged. The hint
        /// depends on whether stock is already selected.
        /// </summary>
        public void SetSelectedLocationBarcode(int lockedLocationId, string lockedLocationFullName)
        {
            if (!string.IsNullOrEmpty(lockedLocationFullName))
            {
                _lockedLocationId = lockedLocationId;
                _lockedLocationFullName = lockedLocationFullName;
                _barcodeEntry.Hint = _stockToRelocate == null ? "Scan Item" : "Scan Item again to Confirm";
                _locationLockRelocationFailed = false;
            }
        }

        /// <summary>
        /// Only the name is cleared, which is what QueryBarcodeAsync checks to leave
        /// confirm-by-rescan mode. The hint is updated only when raiseEvent is true.
        /// </summary>
        public void ClearSelectedLocation(bool raiseEvent = false)
        {
            _lockedLocationFullName = null;
            _locationLockRelocationFailed = false;
            if (raiseEvent)
            {
                OnLocationUnlockedEvent();
                _barcodeEntry.Hint = _stockToRelocate == null ? "Scan Item" : _scanDestinationHint;
            }
        }

        /// <summary>
        /// Builds a fresh adapter sorted from the smallest base conversion up, for example Each (1)
        /// before Box (12). The dialog's index maps straight into this order.
        /// </summary>
        private void CreateUomDataAdapter(IEnumerable<UIProductUom> productUoms)
        {
            _uomAdapter = new ProductUomAdapter(this);
            foreach (var productUom in productUoms.OrderBy(productUom => productUom.BaseConversion))
            {
                _uomAdapter.AddUom(productUom);
            }
        }

        /// <summary>
        /// The soft keyboard is hidden first so it does not cover the UOM list.
        /// </summary>
        private void PickPutUomText_Click(object sender, EventArgs e)
        {
            HelperFunctions.HideSoftInput(this);

            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("Select UOM");
            alert.SetAdapter(_uomAdapter, OnUomDialogButtonClicked);

            alert.Create().Show();
        }

        /// <summary>
        /// Clamps a typed quantity and rewrites it through UpdateQuantityToRelocate. Text ending in
        /// "." is skipped so a decimal can be typed. Without a measure UOM, values of 1 or less
        /// become 1. Example: 50 base units with Box (12), typing 9, is clamped to 50/12, about
        /// 4.17 boxes, then floored to 4 boxes (48 base units), and the text becomes 4.
        /// </summary>
        private void QuantityToRelocateText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_quantityToRelocateText.Text.EndsWith(".") &&
                decimal.TryParse(_quantityToRelocateText.Text, out var enteredQuantity))
            {
                var availableQuantity = (decimal)_stockToRelocate.BaseQuantity / _selectedUomBaseConversion;
                if (enteredQuantity <= 1)
                {
                    if (!_stockToRelocate.MeasureUomId.HasValue)
                        enteredQuantity = 1;
                }

                if (enteredQuantity > availableQuantity)
                    enteredQuantity = availableQuantity;

                var baseQuantity = (int)(enteredQuantity * _selectedUomBaseConversion);
                UpdateQuantityToRelocate(baseQuantity, _selectedUomBaseConversion);
            }
        }

        private void DecrementQuantityButton_Click(object sender, EventArgs e)
        {
            IncrementQuantityToRelocate(-1);
        }

        private void IncrementQuantityButton_Click(object sender, EventArgs e)
        {
            IncrementQuantityToRelocate(1);
        }

        /// <summary>
        /// Steps the quantity by one unit of the selected UOM, kept between 1 and the available
        /// amount. Example: 24 base units (2 boxes of 12) out of 50, plus one, gives 3 boxes, 36
        /// base units.
        /// </summary>
        private void IncrementQuantityToRelocate(decimal increment)
        {
            var quantityToRelocate = (decimal)_baseQuantityToRelocate / _selectedUomBaseConversion;
            var availableQuantity = (decimal)_stockToRelocate.BaseQuantity / _selectedUomBaseConversion;
            var incrementedQuantity = quantityToRelocate + increment;
            if (incrementedQuantity < 1)
            {
                incrementedQuantity = 1;
            }

            if (incrementedQuantity > availableQuantity)
            {
                incrementedQuantity = availableQuantity;
            }

            var baseQuantity = (int)(incrementedQuantity * _selectedUomBaseConversion);
            UpdateQuantityToRelocate(baseQuantity, _selectedUomBaseConversion);
        }

        /// <summary>
        /// The base quantity is kept and shown in the chosen UOM. Without a measure UOM it is
        /// floored to whole units, so 30 base units in Box (12) become 2 boxes, 24 base units,
        /// which starts a split.
        /// </summary>
        private void OnUomDialogButtonClicked(object sender, DialogClickEventArgs args)
        {
            var selectedUom = _uomAdapter[args.Which];
            _pickPutUomText.Text = selectedUom.Name;
            UpdateQuantityToRelocate(_baseQuantityToRelocate, selectedUom.BaseConversion);
        }

        /// <summary>
        /// Stores the base quantity and conversion. Without a measure UOM it floors to whole units
        /// and recomputes the base quantity from the floored value. It then refreshes the text and
        /// the button states and switches between the split hint and the full-relocation hint.
        /// </summary>
        private void UpdateQuantityToRelocate(int baseQuantity, int uomBaseConversion)
        {
            _baseQuantityToRelocate = baseQuantity;
            _selectedUomBaseConversion = uomBaseConversion;
            var quantityToMove = (decimal)_baseQuantityToRelocate / uomBaseConversion;
            if (!_stockToRelocate.MeasureUomId.HasValue)
            {
                quantityToMove = Math.Floor(quantityToMove);
            }

            _baseQuantityToRelocate = (int)(quantityToMove * uomBaseConversion);
            var quantityText = quantityToMove.ToString("0.###");
            // Writing only when the text changes stops endless re-entry, because setting Text
            // raises TextChanged again.
            if (_quantityToRelocateText.Text != quantityText)
            {
                _quantityToRelocateText.Text = quantityText;
            }

            // Decrement is enabled above 1 unit, and increment while below the full stock in this
            // UOM.
            _decrementQuantityButton.Enabled = quantityToMove > 1;
            _incrementQuantityButton.Enabled = quantityToMove < (decimal)_stockToRelocate.BaseQuantity / uomBaseConversion;

            if (IsSplitRelocation())
            {
                _barcodeEntry.Hint = "Scan New License Plate";
                _originRemainingQuantityLabel.Visibility = ViewStates.Visible;
                // The quantity left on the source plate is shown, in the measure UOM when there is
                // one.
                var originRemainingBaseQuantity = (_stockToRelocate.BaseQuantity - _baseQuantityToRelocate);
                if (_stockToRelocate.MeasureUomId.HasValue)
                {
                    _originRemainingQuantityValue.Text = HelperFunctions.GetPickPutQuantitySummary(
                        originRemainingBaseQuantity,
                        _stockToRelocate.MeasureUomName, _stockToRelocate.MeasureUomBaseConversion,
                        _stockToRelocate.PickPutProductUomName, _stockToRelocate.PickPutProductUomBaseConversion);
                }
                else
                {
                    // Picks the largest UOM that divides the remainder exactly. A remainder of 24
                    // with Each (1), Box (12), Pallet (48) gives Box, because 48 does not divide
                    // 24 and 12 does.
                    var pickPutProductUom = _productUoms
                        .OrderByDescending(productUom => productUom.BaseConversion)
                        .First(uom => originRemainingBaseQuantity % uom.BaseConversion == 0);
                    _originRemainingQuantityValue.Text = HelperFunctions.GetPickPutQuantitySummary(
                        originRemainingBaseQuantity,
                        _stockToRelocate.MeasureUomName, _stockToRelocate.MeasureUomBaseConversion,
                        pickPutProductUom.Name, pickPutProductUom.BaseConversion);
                }
            }
            else
            {
                // With no split, the hint follows the locked-location rule and the
                // remaining-quantity row is hidden.
                _barcodeEntry.Hint = string.IsNullOrWhiteSpace(_lockedLocationFullName) ? _scanDestinationHint : "Scan Item again to Confirm";
                _originRemainingQuantityLabel.Visibility = ViewStates.Invisible;
                _originRemainingQuantityValue.Text = string.Empty;
            }
        }

        /// <summary>
        /// True when less than the whole stock is to be moved, for example 20 of 25 base units.
        /// </summary>
        private bool IsSplitRelocation()
        {
            return _baseQuantityToRelocate < _stockToRelocate.BaseQuantity;
        }

        /// <summary>
        /// Invisible rather than Gone keeps the editor's space in the layout while it is hidden.
        /// </summary>
        private void UpdateSplitQuantityUIVisibility(bool visible)
        {
            var viewState = visible ? ViewStates.Visible : ViewStates.Invisible;
            _quantityToRelocateLabel.Visibility = viewState;
            _quantityToRelocateText.Visibility = viewState;
            _decrementQuantityButton.Visibility = viewState;
            _incrementQuantityButton.Visibility = viewState;
            _pickPutUomText.Visibility = viewState;
        }

        /// <summary>
        /// Carries SearchBarcodeAsync's outcome. Error is an empty string, not null, when nothing
        /// failed, and each of the other members may be null.
        /// </summary>
        private class BarcodeSearchResult
        {
            public IEnumerable<DTDetailedStockOnHand> Stock { get; set; }
            public DTStockSearchConsolidation Consolidation { get; set; }
            public DTStockSearchStorageBin StorageBin { get; set; }
            public string Error { get; set; }
        }
    }
}
