/*
 * Shows one replenishment job passed in through the intent. It works out how much stock the pick
 * face needs and lists unallocated stock that can fill it. Once a license plate has been moved
 * into the job's bin, it confirms the job. OnCreate resolves services, registers the async scan
 * handler, reads the job, fills the controls and loads stock; later code reads the job's fields
 * without null checks, so the intent must carry it. A scan that matches a listed license plate
 * opens RelocateActivity with request code 8. OnActivityResult checks the destination bin and
 * confirms, and on success a one-shot timer returns to the job list after five seconds.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Microsoft.Extensions.DependencyInjection;
using SmartSCAN.Activities.Adapters;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.UIClasses;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN.Activities.WMS
{
    [Activity(
        Theme = "@style/ActivityTheme",
        WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
    public class ReplenishmentJobActivity : ScanEntryActivityBase
    {
        #region Private Controls

        private ListView _availableStockList;
        private TextView _header;
        private TextView _confirmed;
        private ImageButton _clearButton;
        private TextView _product;
        private TextView _location;
        private TextView _quantity;
        private TextView _sourceHint;

        #endregion

        #region Private Properties

        /// <summary>
        /// Stays null until a load succeeds; the scan handler treats null as no match.
        /// </summary>
        private System.Collections.Generic.List<UIReplenishmentJobAvailableStock> _availableStock;
        private ReplenishmentJobAvailableStockAdapter _availableStockAdapter;
        /// <summary>
        /// The interval is 5000 ms. The timer fires once because AutoReset is turned off in
        /// OnCreate, and it is started only after a successful confirmation.
        /// </summary>
        private readonly System.Timers.Timer _returnToListTimer = new(5000);
        private Android.App.ProgressDialog _progressDialog;
        private UIReplenishmentJob _replenishmentJob;
        private IServiceScope _scope;
        private IReplenishmentJobService _replenishmentJobService;
        private IStockService _stockService;

        #endregion

        protected async override void OnCreate(Android.OS.Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ReplenishmentJob);

            DebugLogWriter.Instance.WriteLog("ReplenishmentJobActivity.OnCreate");

            _scope = Startup.CreateScope();
            _replenishmentJobService = _scope.ServiceProvider.GetRequiredService<IReplenishmentJobService>();
            _stockService = _scope.ServiceProvider.GetRequiredService<IStockService>();

            // The async scan callback receives the entry box text at the time of the scan.
            InitialiseAbstractForAsync(savedInstanceState, async () => await HandleBarcodeScannedAsync(_barcodeEntry.Text));

            _returnToListTimer.AutoReset = false;
            _returnToListTimer.Elapsed += HandleReturnToListTimerElapsed;

            // The order matters: the views must be found before InitialiseControls sets them, and
            // the job must be read before InitialiseControls and LoadAvailableStockAsync use its
            // fields.
            LoadControls();
            LoadIntentData();
            InitialiseControls();
            await LoadAvailableStockAsync();
        }

        protected override async void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent? data)
        {
            // Code 8 matches the request code used in HandleBarcodeScannedAsync. Any other code,
            // or a cancelled result, only re-enables the scanner.
            if (resultCode == Result.Ok && requestCode == 8)
            {
                var relocationResult = RelocateActivity.GetResultData(data);

                // The stock must have been moved into the job's own pick face bin; otherwise
                // nothing is confirmed and the scanner is re-enabled for another try.
                if (relocationResult.StorageBinId != _replenishmentJob.StorageBinId)
                {
                    PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                    HelperFunctions.ShowInfoDialog(
                        this,
                        "Failed to Confirm",
                        $"An incorrect Location was scanned [{relocationResult.StorageBinFullName}]. Please scan the correct Pick Face [{_replenishmentJob.StorageBinFullName}] and try again.");

                    EnableScanner();
                    return;
                }

                // Only the first license plate ID of the relocation result is confirmed, so the
                // result needs at least one; First throws on an empty sequence.
                await ConfirmJobAsync(relocationResult.LicensePlateIds.First());
            }
            else
            {
                // If we did not get our expected result, re-enable our scanner
                EnableScanner();
            }
        }
        /// <summary>
        /// Releases the progress dialog, the return timer and the service scope created in
        /// OnCreate.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            HelperFunctions.DismissProgressDialog(ref _progressDialog);

            _returnToListTimer?.Dispose();
            _scope?.Dispose();
        }

        #region Initialisation Methods

        private void LoadControls()
        {
            _availableStockList = FindViewById<ListView>(Resource.Id._availableStockList);
            _header = FindViewById<TextView>(Resource.Id._reference);
            _confirmed = FindViewById<TextView>(Resource.Id._confirmed);
            _clearButton = FindViewById<ImageButton>(Resource.Id._clearButton);
            _product = FindViewById<TextView>(Resource.Id._product);
            _location = FindViewById<TextView>(Resource.Id._location);
            _quantity = FindViewById<TextView>(Resource.Id._quantity);
        }

        /// <summary>
        /// Stores the job under the key "_replenishmentJob", which LoadIntentData reads back with
        /// GetParcelableExtra; callers put it on the intent before starting this activity.
        /// </summary>
        public static void PutIntentData(Intent intent, UIReplenishmentJob replenishmentJob)
        {
            intent.PutExtra(nameof(_replenishmentJob), replenishmentJob);
        }

        private void LoadIntentData()
        {
            // A missing extra, or one of another type, leaves _replenishmentJob null.
            _replenishmentJob = Intent?.GetParcelableExtra(nameof(_replenishmentJob)) as UIReplenishmentJob;
        }

        private void InitialiseControls()
        {
            // Assigns the new adapter to both the field and the list in one expression.
            _availableStockList.Adapter = _availableStockAdapter = new(this);

            _header.Text = $"Replenishment Job - {_replenishmentJob.Number}";
            // The confirmed banner stays hidden until ConfirmJobAsync succeeds.
            _confirmed.Visibility = Android.Views.ViewStates.Gone;
            _clearButton.Click += (_, _) => _barcodeEntry.Text = "";

            _product.Text = $"({_replenishmentJob.ProductCode}) {_replenishmentJob.ProductDescription}";
            _location.Text = _replenishmentJob.StorageBinFullName;

            _barcodeEntry.Text = "";
        }

        /// <summary>
        /// The scanner is off while loading so a scan cannot use a half-filled list. Both requests
        /// are started before either is awaited, so they run at the same time.
        /// </summary>
        private async Task LoadAvailableStockAsync()
        {
            DisableScanner();
            _progressDialog = HelperFunctions.ShowProgressDialog(this, "Loading Available Stock...");

            var fetchAvailableStock = _replenishmentJobService.GetAllocatableStockAsync(_replenishmentJob.Id);
            var fetchCurrentStock = _stockService.SearchStockAsync(new DTStockSearch
            {
                StorageBinIds = new[] { _replenishmentJob.StorageBinId },
                ProductId = _replenishmentJob.ProductId,
                WarehouseIds = new[] { Database.Instance.WarehouseId }
            });

            // Load all stock and find stock matching the given barcode
            await Task.WhenAll(fetchAvailableStock, fetchCurrentStock);

            // After WhenAll both tasks are complete, so these awaits only read their results.
            var availableStockResult = await fetchAvailableStock;
            var currentStockResult = await fetchCurrentStock;

            // Available-stock failure is checked first, so only one error dialog shows even when
            // both calls fail.
            if (!availableStockResult.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "Response Error",
                    string.Join(System.Environment.NewLine, new[] { "Failed to get available stock." }.Concat(availableStockResult.Errors)));
            }
            else if (!currentStockResult.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "Response Error",
                    string.Join(System.Environment.NewLine, new[] { "Failed to get current stock." }.Concat(currentStockResult.Errors)));
            }
            else
            {
                // The required receiving quantity is the current target quantity minus any stock currently present
                // We then round up to nearet pick/put uom boundary
                var quantity = Math.Max(0, _replenishmentJob.TargetBaseQuantity - currentStockResult.Value.Stock.Sum(s => s.BaseQuantity));
                // Example: a target of 100 with 37 already in the bin gives 63; with a conversion
                // of 12, 63 / 12 = 5.25 rounds up to 6, so the result is 72. If the bin already
                // holds more than the target, Max clamps the value to 0, and 0 stays 0 after
                // rounding.
                quantity = (int)(Math.Ceiling((decimal)quantity / _replenishmentJob.TargetProductUomBaseConversion) * _replenishmentJob.TargetProductUomBaseConversion);

                // No measure unit values are passed, so the summary is built from the pick/put
                // unit only.
                var fullQuantitySummary = HelperFunctions.GetPickPutQuantitySummary(quantity, null, null, _replenishmentJob.TargetProductUomName, _replenishmentJob.TargetProductUomBaseConversion);
                _quantity.Text = fullQuantitySummary;

                // Only stock with no allocation is kept, so the subtraction below always leaves
                // the full BaseQuantity.
                _availableStock = availableStockResult.Value.StockCollection
                    .Where(stock => stock.AllocatedBaseQuantity == 0)
                    .Select(stock => new UIReplenishmentJobAvailableStock()
                    {
                        LicensePlateId = stock.LicensePlateId,
                        LicensePlateNumber = stock.LicensePlateNumber,
                        StorageBinFullName = stock.StorageBinFullName,
                        BaseQuantity = stock.BaseQuantity - stock.AllocatedBaseQuantity,
                        QuantitySummary = HelperFunctions.GetQuantitySummary(stock),
                        PickPutProductUomName = stock.PickPutProductUomName,
                        PickPutProductUomBaseConversion = stock.PickPutProductUomBaseConversion,
                        MeasureUomName = stock.MeasureUomName,
                        MeasureUomBaseConversion = stock.MeasureUomBaseConversion
                    }).ToList();

                // Replaces the adapter's contents with the new list.
                _availableStockAdapter.SwapList(_availableStock);
            }

            // The dialog is dismissed and the scanner re-enabled whichever branch ran above.
            HelperFunctions.DismissProgressDialog(ref _progressDialog);
            EnableScanner();
        }

        /// <summary>
        /// Confirms the job with the relocated license plate. On failure the scanner is re-enabled
        /// for a retry. On success it stays off, because the timer will soon leave the screen.
        /// </summary>
        private async Task ConfirmJobAsync(int licensePlateId)
        {
            _progressDialog = HelperFunctions.ShowProgressDialog(this, "Confirming Job...");

            var result = await _replenishmentJobService.ConfirmReplenishmentJobAsync(_replenishmentJob.Id, licensePlateId);

            if (!result.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "Confirm Failed",
                    string.Join(System.Environment.NewLine, new[] { "Failed to confirm Replenishment Job." }.Concat(result.Errors)));
            
                EnableScanner();
            }
            else
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_success, false);

                _confirmed.Visibility = Android.Views.ViewStates.Visible;
                // Starts the one-shot countdown; HandleReturnToListTimerElapsed navigates back
                // when it fires.
                _returnToListTimer.Enabled = true;
            }

            HelperFunctions.DismissProgressDialog(ref _progressDialog);
        }
        #endregion

        #region Change Handlers
        private async Task HandleBarcodeScannedAsync(string barcode)
        {
            // The scanner stays off during the lookup. The failure branches turn it back on; after
            // a match it stays off until OnActivityResult.
            DisableScanner();

            // Load all stock and find stock matching the given barcode
            var stockResults = await HelperFunctions.SearchStockAsync(_stockService, barcode);

            if (!stockResults.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "Barcode Search Failed",
                    string.Join(System.Environment.NewLine, new[] { "Failed to search for barcode." }.Concat(stockResults.Errors)));

                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            // Check which LPNS the returned stock is on
            var returnedLicensePlateIds = stockResults.Value.Stock.Select(s => s.LicensePlateId).ToHashSet();
            // _availableStock is null if loading failed, so a scan at that point finds no match.
            var stockMatch = _availableStock?
                .Where(s => returnedLicensePlateIds.Contains(s.LicensePlateId))
                .FirstOrDefault();

            // A match needs the scanned barcode to resolve to stock on a license plate that is
            // also in the available list; the first such entry in list order is used.
            if (stockMatch is not null)
            {
                var intent = RelocateActivity.CreateIntent(
                    this,
                    $"Replenishment Job - {_replenishmentJob.Number}",
                    stockMatch.LicensePlateNumber,
                    false,
                    true,
                    $"Scan Pick Face {_replenishmentJob.StorageBinFullName}");

                // Request code 8 is the one OnActivityResult checks for.
                StartActivityForResult(intent, 8);
            }
            else
            {
                PlaySound.PlayNotification(this, Resource.Raw.beep_failed, false);
                HelperFunctions.ShowInfoDialog(
                    this,
                    "Unknown Barcode",
                    $"Scanned barcode '{barcode}' was not found in any of the available stock.");

                EnableScanner();
            }

            // The entry is cleared after both a match and a miss.
            _barcodeEntry.Text = "";
        }

        #endregion

        /// <summary>
        /// Runs once after confirmation. It disposes the timer, then opens the job list with
        /// ClearTop, which reuses a list activity already in the task and removes the activities
        /// above it. Finish then closes this screen.
        /// </summary>
        private void HandleReturnToListTimerElapsed(object? sender, System.Timers.ElapsedEventArgs e)
        {
            _returnToListTimer?.Dispose();

            var intent = new Intent(this, typeof(ReplenishmentJobsListActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);

            StartActivity(intent);
            Finish();
        }
    }
}
