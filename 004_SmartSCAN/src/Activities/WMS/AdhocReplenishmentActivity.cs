/*
 * Creates a replenishment job from one scanned replenishment license plate and opens it for
 * editing. Each scan looks the plate up in the current warehouse and requires its Replenishment
 * flag. It then creates a job dated today, reloads that job by id and hands a UI copy to
 * ReplenishmentJobActivity in edit mode. Services come from a scope created in OnCreate and
 * disposed in OnDestroy. Every return from the scan handler dismisses the progress dialog,
 * re-enables the scanner and clears the barcode entry.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.CreateReplenishmentJob;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN.Activities.WMS
{
    [Activity(Theme = "@style/ActivityTheme", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class AdhocReplenishmentActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// Held in a field so both the scan handler and OnDestroy can dismiss the same dialog.
        /// </summary>
        private ProgressDialog _progressDialog;

        private IServiceScope _scope;
        private ILicensePlateService _licensePlateService;
        private IReplenishmentJobService _replenishmentJobService;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AdhocReplenishmentActivity);

            DebugLogWriter.Instance.WriteLog("AdhocReplenishmentActivity.OnCreate");

            // The scope owns the two services resolved below; disposing it in OnDestroy releases
            // them, so they must not be used after the activity is destroyed.
            _scope = Startup.CreateScope();
            _replenishmentJobService = _scope.ServiceProvider.GetRequiredService<IReplenishmentJobService>();
            _licensePlateService = _scope.ServiceProvider.GetRequiredService<ILicensePlateService>();

            // The callback passes the current barcode entry text to the async scan handler.
            InitialiseAbstractForAsync(savedInstanceState, async () =>
            {
                await HandleBarcodeScannedAsync(_barcodeEntry.Text);
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Dismisses the dialog in case the activity is destroyed while a scan is still being
            // processed.
            HelperFunctions.DismissProgressDialog(ref _progressDialog);

            _scope.Dispose();
        }

        private async Task HandleBarcodeScannedAsync(string barcode)
        {
            // Scanning stays disabled until the handler finishes, so a second scan cannot start
            // another job while one is being created.
            DisableScanner();

            _progressDialog = HelperFunctions.ShowProgressDialog(this, "Creating Replenishment Job...");

            // Searches only the current warehouse and only for the exact scanned text as a license
            // plate number.
            var licensePlateResult = await _licensePlateService.SearchLicensePlatesAsync(new DTSearchLicensePlatesRequest()
            {
                WarehouseIds = new int[] { Database.Instance.WarehouseId },
                LicensePlateNumbers = new string[] { barcode }
            });

            if (!licensePlateResult.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                // Prepend places the summary line before the service's own error messages, and
                // Join puts each message on its own line.
                HelperFunctions.ShowInfoDialog(this, "Failed to Create Job", string.Join(System.Environment.NewLine, licensePlateResult.Errors.Prepend("Failed to search license plates.")));

                HelperFunctions.DismissProgressDialog(ref _progressDialog);
                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            // Only the first match is used; a null plate list and an empty one both lead to the
            // not-found message.
            var scannedLicensePlate = licensePlateResult.Value.LicensePlates?.FirstOrDefault();

            if (scannedLicensePlate == null)
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                HelperFunctions.ShowInfoDialog(this, "Failed to Create Job", $"Scanned license plate '{barcode}' was not found.");

                HelperFunctions.DismissProgressDialog(ref _progressDialog);
                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            if (!scannedLicensePlate.Replenishment)
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                HelperFunctions.ShowInfoDialog(this, "Failed to Create Job", $"Scanned license plate '{barcode}' is not marked as a Replenishment License Plate.");

                HelperFunctions.DismissProgressDialog(ref _progressDialog);
                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            // DateTime.Now.Date is today's local date with the time set to midnight.
            var createJobResult = await _replenishmentJobService.CreateReplenishmentJobAsync(
                replenishmentLicensePlateId: scannedLicensePlate.LicensePlateId,
                warehouseId: Database.Instance.WarehouseId,
                date: DateTime.Now.Date);

            if (!createJobResult.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                HelperFunctions.ShowInfoDialog(this, "Failed to Create Job", string.Join(System.Environment.NewLine, createJobResult.Errors.Prepend($"Failed to create Replenishment Job for RPLP '{barcode}'")));

                HelperFunctions.DismissProgressDialog(ref _progressDialog);
                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            // The create call is used here only for the new job's id, so the job's details are
            // fetched separately; a failure here leaves the job already created.
            var getJobResult = await _replenishmentJobService.GetReplenishmentJobByIdAsync(createJobResult.Value.ReplenishmentJobId);

            if (!getJobResult.HasSucceeded)
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                HelperFunctions.ShowInfoDialog(this, "Failed to Load Job", string.Join(System.Environment.NewLine, getJobResult.Errors.Prepend("A Replenishment Job was created, but the request to load it failed.")));

                HelperFunctions.DismissProgressDialog(ref _progressDialog);
                EnableScanner();
                _barcodeEntry.Text = "";
                return;
            }

            // Maps the fetched job into the UI object passed to ReplenishmentJobActivity through
            // its intent; the license plate and storage bin come from the job's destination
            // fields.
            var replenishmentJob = new UIClasses.UIReplenishmentJob
            {
                Id = getJobResult.Value.ReplenishmentJobId,
                Number = getJobResult.Value.JobNumber,
                LicensePlateId = getJobResult.Value.DestinationLicensePlateId,
                LicensePlateNumber = getJobResult.Value.DestinationLicensePlateNumber,
                ProductCode = getJobResult.Value.ProductCode,
                ProductDescription = getJobResult.Value.ProductDescription,
                StorageBinFullName = getJobResult.Value.DestinationStorageBinFullName,
                SuggestedBaseQuantity = getJobResult.Value.ReplenishmentBaseQuantity,
                SuggestedQuantitySummary = HelperFunctions.GetPickPutQuantitySummary(getJobResult.Value)
            };

            var intent = new Intent(this, typeof(ReplenishmentJobActivity));
            ReplenishmentJobActivity.PutIntentData(intent, replenishmentJob, editMode: true);
            StartActivity(intent);

            // Cleanup runs after StartActivity returns, so this activity is ready for another scan
            // when the user comes back to it.
            HelperFunctions.DismissProgressDialog(ref _progressDialog);
            EnableScanner();
            _barcodeEntry.Text = "";
        }
    }
}
