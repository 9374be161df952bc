/*
 * Shows the stock that can stand in for a pick allocation's product and hands the stock the
 * operator chooses back to the activity that started it. A caller builds the start intent with
 * CreateIntent and, after an OK result, reads the chosen license plate and serial with
 * GetIntentData. On start, the activity loads the substitutable stock list into an adapter. Each
 * scan then searches stock by barcode and ends one of three ways: it returns a matching listed
 * license plate, refuses a non-unique scan, or treats the barcode as a location and narrows the
 * list to that bin. A semaphore makes scans wait until the first load attempt has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.PickAllocations.GetSubstitutableStock;
using VELVATRO.DTO.SmartSCAN.WMS;
using Microsoft.Extensions.DependencyInjection;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
    [Activity(Label = "AvailableStockOnHandActivity", Theme = "@style/ActivityTheme")]
    public class AvailableStockOnHandActivity : ScanEntryActivityBase
    {
        private ImageButton _clearButton = null;
        private TextView _queryResponse = null;
        private TextView _pickQuantityValue = null;
        private ListView _listView = null;
        /// <summary>
        /// Passed straight to the substitutable stock query; defaults to 0 when the intent lacks
        /// it.
        /// </summary>
        private int _pickAllocationId = 0;
        private string _productCode = null;
        private string _productDescription = null;
        /// <summary>
        /// The GTIN fields are not used for matching here; they are only copied onto every list
        /// row.
        /// </summary>
        private string _productGtin8 = null;
        private string _productGtin13 = null;
        private string _productGtin14 = null;
        private int _minimumAvailableBaseQuantity = 0;
        /// <summary>
        /// When true, a scan whose search matches more than one license plate is refused instead of
        /// taking the first listed row.
        /// </summary>
        private bool _requireUniqueReferenceScan = false;
        private string _pickQuantitySummary = null;
        /// <summary>
        /// Replaced by every DisplayStock call, so after a location scan it holds only that bin's
        /// rows, and later scans match and filter against that narrower list.
        /// </summary>
        private AvailableStockAdapter _stockListAdapter = null;
        /// <summary>
        /// Starts at zero so a scan waits until the first stock list has loaded; each completed
        /// load attempt releases one slot.
        /// </summary>
        private readonly SemaphoreSlim _scanStockLoadSemaphore = new SemaphoreSlim(0);
        /// <summary>
        /// Created in OnCreate and disposed in OnDestroy; both services are resolved from this
        /// scope.
        /// </summary>
        private IServiceScope _scope;
        private IPickAllocationService _pickAllocationService;
        private IStockService _stockService;
        /// <summary>
        /// Keys of the result intent; ProcessSelectProductScanAsync writes them and GetIntentData
        /// reads them, so both sides share these constants.
        /// </summary>
        private const string _SELECTED_LICENSE_PLATE_ID_KEY = "SelectedLicensePlateId";
        private const string _SELECTED_LICENSE_PLATE_NUMBER_KEY = "SelectedLicensePlateNumber";
        private const string _SELECTED_SERIAL_KEY = "SelectedSerial";
        /// <summary>
        /// Set by a location scan; the name is shown in the response label.
        /// </summary>
        private string _scannedLocationBarcode = null;
        private string _scannedLocationName = null;

        /// <summary>
        /// Each extra is keyed by the name of the field OnCreate reads it into, so renaming a field
        /// changes the key on both sides together.
        /// </summary>
        public static Intent CreateIntent(Context packageContext, int pickAllocationId, string productCode, string productDescription, string productGtin8, string productGtin13, string productGtin14, int minimumAvailableBaseQuantity, bool requireUniqueReferenceScan, string pickQuantitySummary)
        {
            var intent = new Intent(packageContext, typeof(AvailableStockOnHandActivity));
            intent.PutExtra(nameof(_pickAllocationId), pickAllocationId);
            intent.PutExtra(nameof(_productCode), productCode);
            intent.PutExtra(nameof(_productDescription), productDescription);
            intent.PutExtra(nameof(_productGtin8), productGtin8);
            intent.PutExtra(nameof(_productGtin13), productGtin13);
            intent.PutExtra(nameof(_productGtin14), productGtin14);
            intent.PutExtra(nameof(_minimumAvailableBaseQuantity), minimumAvailableBaseQuantity);
            intent.PutExtra(nameof(_requireUniqueReferenceScan), requireUniqueReferenceScan);
            intent.PutExtra(nameof(_pickQuantitySummary), pickQuantitySummary);
            return intent;
        }

        /// <summary>
        /// Reads the result this activity set on finishing; with no selection the id comes back 0
        /// and the strings null.
        /// </summary>
        public static DTAvailableStockSelectionResult GetIntentData(Intent intent)
        {
            var selectedLicensePlateId = intent.GetIntExtra(_SELECTED_LICENSE_PLATE_ID_KEY, 0);
            var selectedLicensePlateNumber = intent.GetStringExtra(_SELECTED_LICENSE_PLATE_NUMBER_KEY);
            var selectedSerial = intent.GetStringExtra(_SELECTED_SERIAL_KEY);
            return new DTAvailableStockSelectionResult
            {
                LicensePlateId = selectedLicensePlateId,
                LicensePlateNumber = selectedLicensePlateNumber,
                SelectedSerial = selectedSerial
            };
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.availablestockonhand);
            // Missing extras fall back to 0, false or null.
            _pickAllocationId = Intent.GetIntExtra(nameof(_pickAllocationId), 0);
            _productCode = Intent.GetStringExtra(nameof(_productCode));
            _productDescription = Intent.GetStringExtra(nameof(_productDescription));
            _productGtin8 = Intent.GetStringExtra(nameof(_productGtin8));
            _productGtin13 = Intent.GetStringExtra(nameof(_productGtin13));
            _productGtin14 = Intent.GetStringExtra(nameof(_productGtin14));
            _minimumAvailableBaseQuantity = Intent.GetIntExtra(nameof(_minimumAvailableBaseQuantity), 0);
            _requireUniqueReferenceScan = Intent.GetBooleanExtra(nameof(_requireUniqueReferenceScan), false);
            _pickQuantitySummary = Intent.GetStringExtra(nameof(_pickQuantitySummary));
            CreateControlObjects();
            // Passes QueryBarcodeAsync to the base initialisation; that method processes the text
            // in the barcode entry.
            InitialiseAbstractForAsync(savedInstanceState, QueryBarcodeAsync);
            // The services must be resolved here, before the delayed stock load below calls them.
            _scope = Startup.CreateScope();
            _pickAllocationService = _scope.ServiceProvider.GetRequiredService<IPickAllocationService>();
            _stockService = _scope.ServiceProvider.GetRequiredService<IStockService>();
            _queryResponse.Text = "";
            _barcodeEntry.Hint = "Scan Item or Location";
            _pickQuantityValue.Text = _pickQuantitySummary;

            // Loads stock on every start, including when the activity is being recreated from
            // saved state. Waits half a second on a worker thread, then goes back to the UI
            // thread, because the query touches views and dialogs.
            Task.Run(() =>
            {
                Thread.Sleep(500);
                RunOnUiThread(async () =>
                {
                    await QueryAvailableStockAsync();
                });
            });
        }

        /// <summary>
        /// Looks up the views this activity uses, and must run before anything touches these
        /// fields. The clear button empties only the barcode entry.
        /// </summary>
        private void CreateControlObjects()
        {
            _clearButton = FindViewById<ImageButton>(Resource.Id.availableStockOnHandClearButton);
            _clearButton.Click += (s, a) =>
            {
                _barcodeEntry.Text = "";
            };
            _queryResponse = FindViewById<TextView>(Resource.Id.availableStockOnHandResponseLabel);
            _pickQuantityValue = FindViewById<TextView>(Resource.Id.availableStockOnHandPickQuantityValue);
            _listView = FindViewById<ListView>(Resource.Id.availableStockOnHandListView);
            _listView.FastScrollEnabled = true;
            _listView.RequestFocus();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestoryAbstract();
            // Disposing the scope ends the services resolved from it.
            _scope.Dispose();
        }

        /// <summary>
        /// Hides the list and shows the searching dialog while the substitutable stock query runs.
        /// It releases the semaphore on both success and failure, so a scan waiting for the load
        /// can go ahead once the attempt ends either way.
        /// </summary>
        private async Task QueryAvailableStockAsync()
        {
            try
            {
                DisableScanner();
                ShowSearchingDialog();
                _listView.Visibility = ViewStates.Gone;
                var result = await _pickAllocationService.GetSubstitutableStockAsync(_pickAllocationId, _minimumAvailableBaseQuantity);
                HandleQueryAvailableStockResponse(result);
                DismissSearchDialog();
                _scanStockLoadSemaphore.Release();
            }
            catch (Exception ex)
            {
                _scanStockLoadSemaphore.Release();
                HandleQueryException(ex, "QueryAvailableStock");
            }
        }

        /// <summary>
        /// Used as the OK handler of the error dialog, so the scanner is re-enabled only after the
        /// operator closes it.
        /// </summary>
        void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Beeps, closes the searching dialog and passes the error to the shared handler with a
        /// context label such as "AvailableStockOnHandActivity.QueryAvailableStock".
        /// </summary>
        private void HandleQueryException(Exception ex, string function)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
            DismissSearchDialog();
            string message2 = $"{nameof(AvailableStockOnHandActivity)}.{function}";
            HelperFunctions.HandleQueryException(ex, message2, OkDialogButtonClick, this);
        }

        /// <summary>
        /// On failure, joins the server errors one per line into the red response label, and the
        /// list stays hidden from the load. On success, rebuilds the rows and shows them. Both
        /// paths end with the scanner enabled.
        /// </summary>
        private void HandleQueryAvailableStockResponse(IResult<ISubstitutableStockCollection> result)
        {
            if (result.HasSucceeded == false)
            {
                string message = string.Join(System.Environment.NewLine, result.Errors);

                PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
                string logMessage = $"Available stock for Product:{_productCode} Server Error - {message}";
                DebugLogWriter.Instance.WriteLog(logMessage);
                _queryResponse.Text = message;
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.fieldEntryRedTextColor);
            }
            else
            {
                // For example, three returned rows give "3 Available Stock".
                _queryResponse.Text = $"{result.Value.SubstitutableStock.Count} Available Stock";
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.dataQueryGreenTextColor);
                // The previous adapter, if any, is disposed before a new one replaces it.
                _stockListAdapter?.Dispose();
                // Product code, description and GTINs come from the intent rather than from each
                // stock row, so every row carries the same product details.
                List<UIAvailableStock> availableStock = result.Value.SubstitutableStock.Select(stock => new UIAvailableStock
                {
                    LicensePlateId = stock.LicensePlateId,
                    LicensePlateNumber = stock.LicensePlateNumber,
                    QuantitySummary = HelperFunctions.GetQuantitySummary(stock),
                    Batch = stock.Batch,
                    Serial = stock.Serial,
                    Sscc = stock.Sscc,
                    DateRequirementType = stock.DateRequirementType,
                    DateRequirement = stock.DateRequirement,
                    StorageBinId = stock.StorageBinId,
                    StorageBinFullName = stock.StorageBinFullName,
                    ProductId = stock.ProductId,
                    ProductCode = _productCode,
                    ProductDescription = _productDescription,
                    ProductGtin8 = _productGtin8,
                    ProductGtin13 = _productGtin13,
                    ProductGtin14 = _productGtin14,
                    StockQuarantined = stock.StockQuarantined,
                    LocationQuarantined = stock.LocationQuarantined,
                }).ToList();
                DisplayStock(availableStock);
            }
            DismissSearchDialog();
            EnableScanner();
        }

        /// <summary>
        /// Sets a new adapter over the given rows and makes the list visible; callers pass either
        /// the full loaded list or one bin's subset.
        /// </summary>
        void DisplayStock(List<UIAvailableStock> availableStock)
        {
            _stockListAdapter = new AvailableStockAdapter(this, availableStock);
            _listView.Adapter = _stockListAdapter;
            _listView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Captures the entry text before anything else changes it. Waiting on the semaphore and
        /// releasing it straight away lets this scan through once a load attempt has completed
        /// without using up that permit, so later scans pass at once.
        /// </summary>
        private async Task QueryBarcodeAsync()
        {
            try
            {
                string barcode = _barcodeEntry.Text;
                HideSoftInput();
                DisableScanner();
                ShowSearchingDialog();
                await _scanStockLoadSemaphore.WaitAsync();
                _scanStockLoadSemaphore.Release();
                await ProcessSelectProductScanAsync(barcode);
            }
            catch (Exception ex)
            {
                HandleQueryException(ex, "QueryBarcode");
            }
        }

        private async Task ProcessSelectProductScanAsync(string barcode)
        {
            DebugLogWriter.Instance.WriteLog($"{nameof(AvailableStockOnHandActivity)}.{"QueryBarcode"} - [{barcode}]. ");
            var result = await HelperFunctions.SearchStockAsync(_stockService, barcode);
            if (result.HasSucceeded == false)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
                DebugLogWriter.Instance.WriteLog($"{nameof(AvailableStockOnHandActivity)}.{"QueryBarcode"} - Stock search failed");
                _queryResponse.Text = string.Join(System.Environment.NewLine, result.Errors.Prepend("Stock search failed."));
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.fieldEntryRedTextColor);
                _barcodeEntry.Text = string.Empty;
                EnableScanner();
                DismissSearchDialog();
                return;
            }

            // License plates the barcode matched; the set is used both to find a listed row and to
            // count distinct plates.
            var licensePlateIds = result.Value.Stock.Select(s => s.LicensePlateId).ToHashSet();
            // Takes the first row of the currently held list whose plate was matched, so the
            // list's order decides the row when several match.
            var availableStock = _stockListAdapter.AvailableStockList.FirstOrDefault(s => licensePlateIds.Contains(s.LicensePlateId));
            // A barcode that matched any storage bin is handled as a location even if it also
            // matched listed stock; so is a barcode that matched no listed row.
            if (availableStock is null || result.Value.MatchedStorageBins.Any())
            {
                DebugLogWriter.Instance.WriteLog($"{nameof(AvailableStockOnHandActivity)}.{"QueryBarcode"} - [{barcode}]. Query SOH Location.");
                string scannedLocation = barcode;
                var rest = new RestServiceFunctions();
                DTOCheckWmsLocationResponse response = await rest.CheckWHLocationName(scannedLocation);
                HandleQueryLocationResponse(response, rest, scannedLocation);
            }
            else if (_requireUniqueReferenceScan && licensePlateIds.Count > 1)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
                _queryResponse.Text = "A unique reference must be scanned for this product.";
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.fieldEntryRedTextColor);
            }
            else
            {
                DebugLogWriter.Instance.WriteLog($"{nameof(AvailableStockOnHandActivity)}.{"QueryBarcode"} - [{barcode}]. ProductID '{availableStock.ProductId}' Exists in List.");
                // Returns the chosen row through the keys that GetIntentData reads, then closes
                // with a slide animation.
                var intent = new Intent();
                intent.PutExtra(_SELECTED_LICENSE_PLATE_ID_KEY, availableStock.LicensePlateId);
                intent.PutExtra(_SELECTED_LICENSE_PLATE_NUMBER_KEY, availableStock.LicensePlateNumber);
                intent.PutExtra(_SELECTED_SERIAL_KEY, availableStock.Serial);
                SetResult(Result.Ok, intent);
                OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_right);
                Finish();
            }

            // Clears the entry and re-enables scanning after the location and refusal branches;
            // the failed-search branch did the same before returning.
            _barcodeEntry.Text = string.Empty;
            EnableScanner();
            DismissSearchDialog();
        }

        /// <summary>
        /// The location check counts as failed on a null response or a bin id of zero or less.
        /// Either failure beeps, logs and shows the message in red, leaving the list as it was.
        /// </summary>
        void HandleQueryLocationResponse(DTOCheckWmsLocationResponse response, RestServiceFunctions rest, string scannedLocation)
        {
            if (response == null)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
                string logMessage = $"Location query:{scannedLocation} Error - RESEPOSNE IS NULL";
                DebugLogWriter.Instance.WriteLog(logMessage);
                _queryResponse.Text = logMessage;
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.fieldEntryRedTextColor);
                return;
            }

            if (response.StorageBinId <= 0)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beepbeepbeep, false);
                string logMessage = $"Location query:{scannedLocation} Location with scanned barcode was not found.";
                DebugLogWriter.Instance.WriteLog(logMessage);
                _queryResponse.Text = logMessage;
                HelperFunctions.SetTextColor(_queryResponse, Resource.Color.fieldEntryRedTextColor);
                return;
            }

            ShowAvailableScannedProduct(response.StorageBinId, response.fullName, scannedLocation);
        }

        /// <summary>
        /// Keeps only rows whose bin id equals the scanned one, so an unknown bin gives an empty
        /// list. The hint then asks for items, because the location is already chosen.
        /// </summary>
        private void ShowAvailableScannedProduct(int storageBinId, string locationName, string locationBarcode)
        {
            _scannedLocationBarcode = locationBarcode;
            _scannedLocationName = locationName;
            _queryResponse.Text = $"Location Name: {_scannedLocationName}";
            HelperFunctions.SetTextColor(_queryResponse, Resource.Color.primaryColour);

            var filteredStock = _stockListAdapter.AvailableStockList.Where(f => f.StorageBinId == storageBinId).ToList();
            DisplayStock(filteredStock);
            _barcodeEntry.Hint = "Scan Item";
        }
    }
}
