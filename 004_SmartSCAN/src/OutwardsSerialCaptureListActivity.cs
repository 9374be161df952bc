using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations;
using Obdero.Client.Infrastructure.Wrapper;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.UIClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN
{
    // Activity Theme with ActionBar and No Title
    [Activity(Label = "OutwardsSerialCaptureListActivity", Theme = "@style/ActivityTheme")]
    public class OutwardsSerialCaptureListActivity : Activity
    {
        //=============  Constants  =============

        private const string _PARCELLABLE_PICK_JOB_INTENT_KEY = "ParcellablePickJob";

        //=============  Local Variables  =============

        private Android.Widget.ListView _serialListView;
        private Android.Widget.TextView _serialCountTextView;
        private Android.Widget.TextView _productCodeTextView;
        private Android.Widget.Button _cancelButton;
        private Android.Widget.Button _doneButton;
        /// <summary>
        /// Count of rows holding a scanned serial. Raised per accepted scan, lowered per confirmed
        /// delete, never below zero, and scans stop once it reaches the row count.
        /// </summary>
        private int _serialCount;
        private bool _scannerWasEnabled;
        /// <summary>
        /// One row per distinct DocketItemId in the pick job; each row can hold one serial, and the
        /// row count is the denominator of the "n/m" counter.
        /// </summary>
        private ObservableCollection<UIPickAllocationOutwardsSerialCapture> _outwardsSerialJobDetailList = new ObservableCollection<UIPickAllocationOutwardsSerialCapture>();
        private IServiceScope _scope;
        private IPickAllocationService _pickAllocationApiService;

        //=============  Properties  =============

        private int _docketId { get; set; }
        private bool _substitutionActive { get; set; }
        private int _selectedLicensePlateId { get; set; }
        private string _selectedLicensePlateNumber { get; set; }
        private string _selectedSerialNumber { get; set; }
        /// <summary>
        /// Serials in scan order, returned to the caller on an Ok result. Deletes remove the first
        /// matching string, so scanning the same serial twice leaves one copy after one delete.
        /// </summary>
        private List<string> _scannedSerialNumbers { get; set; }

        /*-------------------------------------------------------------------------------------
         * PutIntentData 
         * The function puts the required data into the intent and attaches parcelable data for pickjob 
         * Input: Intent intent, int docket Id, UIPickJob pickjob, bool substitution active (if the substitution is active), int selected license plate ID, string selected license plate number and string selection serial number
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
        public static void PutIntentData(Intent intent, int docketId, UIPickJob pickJob, bool substitutionActive, int selectedLicensePlateId = 0, string selectedLicensePlateNumber = null, string selectedSerialNumber = null)
        {
            var parcelablePickJob = new ParcelablePickJob
            {
                PickJob = pickJob
            };

            // The extra keys must match the strings read back in OnCreate and in GetIntentData; a
            // renamed key silently falls back to the read default (0, false or null).
            intent.PutExtra("_docketId", docketId);
            intent.PutExtra(_PARCELLABLE_PICK_JOB_INTENT_KEY, parcelablePickJob);
            intent.PutExtra("_substitutionActive", substitutionActive);
            intent.PutExtra("_selectedLicensePlateId", selectedLicensePlateId);
            intent.PutExtra("_selectedLicensePlateNumber", selectedLicensePlateNumber);
            intent.PutExtra("_selectedSerialNumber", selectedSerialNumber);
        }

        /*-----------------------------------------------------------------------
         * GetIntentData 
         * This function returns the queried intent data 
         * Input: Intent ( represents the intent that started this activity ). 
         * Return: DTOutwardsSerialCaptureResult -> containing the following:
         														> SubstitutionActive - represents whether or not the substitution is active
																> SelectedLicensePlateId - the selected pallet identifier
																> SelectedLicensePlateNumber - the selected pallet number
																> CaptureSerialNumbers - the list of serials scanned
         *-----------------------------------------------------------------------*/
        public static DTOutwardsSerialCaptureResult GetIntentData(Intent intent)
        {
            //----------
            //Substitution Active
            //----------
            var _substitutionActive = intent.GetBooleanExtra("_substitutionActive", false);

            //----------
            //Selected License Plate
            //----------
            var _selectedLicensePlateId = intent.GetIntExtra("_selectedLicensePlateId", 0);
            var _selectedLicensePlateNumber = intent.GetStringExtra("_selectedLicensePlateNumber");

            // The caller passes the result intent from OnActivityResult here, not the intent it
            // started this activity with. The serial list is only set on the Ok path of
            // SetFinishedResult, so after Cancel this is null.
            var _scannedSerialNumbers = intent.GetStringArrayListExtra("_scannedSerialNumbers");

            var result = new DTOutwardsSerialCaptureResult()
            {
                SubstitutionActive = _substitutionActive,
                SelectedLicensePlateId = _selectedLicensePlateId,
                SelectedLicensePlateNumber = _selectedLicensePlateNumber,
                CaptureSerialNumbers = _scannedSerialNumbers
            };

            return result;
        }

        /*-------------------------------------------------------------------------------------
         * OnCreate 
         * This function is the first function that is called when the OutwardsSerialCaptureListActivity
         * is loaded 
         * Input: Bundle 
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.OutwardsSerialCaptureListLayout);
            DebugLogWriter.Instance.WriteLog(nameof(OutwardsSerialCaptureListActivity) + "." + nameof(OnCreate));

            // The scope owns the service instances resolved from it and is disposed in OnDestroy,
            // so the API service must not be used after the activity is destroyed.
            _scope = Startup.CreateScope();
            _pickAllocationApiService = _scope.ServiceProvider.GetRequiredService<IPickAllocationService>();

            // The pick job travels as a parcelable and is read again in SetFinishedResult, so the
            // extra must stay on this activity's intent for the validation count to work.
            var parcelablePickJob = (ParcelablePickJob)Intent.GetParcelableExtra(_PARCELLABLE_PICK_JOB_INTENT_KEY);
            _docketId = Intent.GetIntExtra("_docketId", 0);
            _substitutionActive = Intent.GetBooleanExtra("_substitutionActive", false);
            _selectedLicensePlateId = Intent.GetIntExtra("_selectedLicensePlateId", 0);
            _selectedLicensePlateNumber = Intent.GetStringExtra("_selectedLicensePlateNumber");
            _selectedSerialNumber = Intent.GetStringExtra("_selectedSerialNumber");
            _scannedSerialNumbers = new List<string>();

            _serialCountTextView = FindViewById<Android.Widget.TextView>(Resource.Id.serialCountTextView);
            _productCodeTextView = FindViewById<Android.Widget.TextView>(Resource.Id.productCodeTextView);
            _serialListView = FindViewById<Android.Widget.ListView>(Resource.Id.serialListView);
            _serialListView.FastScrollEnabled = true;
            _serialListView.ItemClick += OnListItemClick;

            _cancelButton = FindViewById<Android.Widget.Button>(Resource.Id.cancelserialcaptureButton);
            _cancelButton.Click += OnCancelSerialCaptureClick;

            _doneButton = FindViewById<Android.Widget.Button>(Resource.Id.doneserialcaptureButton);
            _doneButton.Click += OnCompleteSerialCaptureClickAsync;

            // Load the serial numbers
            _ = LoadSerialsAsync(parcelablePickJob);

            if (HelperFunctions.HasBuiltinScanner)
            {
                // Enable the builtin scanner
                _ = HelperFunctions.EnableScannerAsync(nameof(OutwardsSerialCaptureListActivity) + "." + nameof(OnCreate));
            }
        }

        /*-------------------------------------------------------------------------------------
         * OnCancelSerialCaptureClick 
         * This function closes the serial capture with a cancelled result
         * Input: Object and EventArgs 
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
        public void OnCancelSerialCaptureClick(object sender, EventArgs e)
        {
            SetFinishedResult(Result.Canceled);
        }

        /*-------------------------------------------------------------------------------------
        * OnBackPressed 
        * This function is called when the user presses the back button. The hardware button triggers this.
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // base.OnBackPressed already finishes the activity, so the Canceled result set here
            // comes after that call.
            SetFinishedResult(Result.Canceled);
        }

        /*-------------------------------------------------------------------------------------
            * OnCompleteSerialCaptureClickAsync 
            * This function updates the pick allocations with the captured serials and closes the capture
            * Input: Object and EventArgs 
            * Return: N/A
            *-------------------------------------------------------------------------------------*/
        public async void OnCompleteSerialCaptureClickAsync(object sender, EventArgs e)
        {
            try
            {
                // Disable the scanner while we process
                await HelperFunctions.DisableScannerAsync($"{nameof(OutwardsSerialCaptureListActivity)}.{nameof(OnCompleteSerialCaptureClickAsync)}");

                var errors = "";
                // With substitution active, nothing is sent to the server here and the serials
                // only travel back in the result intent for the caller to handle.
                if (!_substitutionActive)
                {
                    // Sends one update per pick allocation, so a row grouping three allocations
                    // sends its serial three times. All calls run concurrently, and one failure
                    // does not stop the others.
                    IResult[] results = await Task.WhenAll(_outwardsSerialJobDetailList.SelectMany(outwardsSerial =>
                          outwardsSerial.PickAllocationIds.Select(pickAllocationId =>
                             _pickAllocationApiService.UpdatePickAllocationSerialAsync(pickAllocationId, outwardsSerial.Serial))));

                    if (results.Any(x => !x.HasSucceeded))
                    {
                            // The header line is added before all error lines from every failed
                            // call, so the dialog shows one heading followed by the server
                            // messages.
                            errors = string.Join(System.Environment.NewLine, results.Where(x => !x.HasSucceeded).SelectMany(x => x.Errors).Prepend("Failed to update serials for Pick Allocations."));
                    }
                }

                if (!string.IsNullOrWhiteSpace(errors))
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle("Product Serial Error(s)");
                    builder.SetMessage(errors);
                    builder.SetNegativeButton("Go Back", (obj, eventArgs) => {});
                    builder.SetCancelable(true);
                    Dialog dialog = builder.Create();

                    dialog.Show();
                }
                else
                {
                    // Even after a successful save, the Ok result can still be held back by the
                    // row-count check in SetFinishedResult.
                    SetFinishedResult(Result.Ok);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
            }
            finally
            {
                // Re-enable the scanner
                await HelperFunctions.EnableScannerAsync($"{nameof(OutwardsSerialCaptureListActivity)}.{nameof(OnCompleteSerialCaptureClickAsync)}");
            }
        }

        /*-------------------------------------------------------------------------------------
         * SetFinishedResult 
         * This function sets the activity result and closes the activity. An Ok result is only
         * returned when a serial was scanned for each job detail.
         * Input: Result (Ok or Canceled)
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
        public void SetFinishedResult(Result result)
        {
            if (result == Result.Ok)
            {
                var parcelablePickJob = (ParcelablePickJob)Intent.GetParcelableExtra(_PARCELLABLE_PICK_JOB_INTENT_KEY);

                // Ok requires exactly one scanned serial per distinct DocketItemId. For example, 5
                // allocations over 3 docket items need 3 serials; 2 or 4 both block the result.
                if (parcelablePickJob.PickJob.Allocations.GroupBy(a => a.DocketItemId).Count() != _scannedSerialNumbers.Count())
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle("Validation Error");
                    builder.SetMessage("Scanned Serial count does not match Job Detail count, please Scan a Serial for each Job Detail");
                    builder.SetPositiveButton("Cancel", (obj, eventArgs) =>
                       {
                           // Clearing the list means no serials leave this screen when the user
                           // chooses to cancel from the mismatch dialog.
                           _scannedSerialNumbers.Clear();
                           SetResult(Result.Canceled);
                           CloseActivity();
                       });
                    // Leaves the activity open with the scanned serials kept, so scanning can
                    // carry on.
                    builder.SetNegativeButton("Continue Scanning", (obj, eventArgs) => { });
                    builder.SetCancelable(true);
                    Dialog dialog = builder.Create();

                    dialog.Show();
                }
                else
                {
                    var returnIntent = new Intent();
                    returnIntent.PutExtra("_substitutionActive", _substitutionActive);
                    returnIntent.PutExtra("_selectedLicensePlateId", _selectedLicensePlateId);
                    returnIntent.PutExtra("_selectedLicensePlateNumber", _selectedLicensePlateNumber);
                    returnIntent.PutStringArrayListExtra("_scannedSerialNumbers", _scannedSerialNumbers);
                    SetResult(result, returnIntent);
					CloseActivity();
				}
            }
            else
            {
                SetResult(result);
                CloseActivity();
            }
        }

        /*-------------------------------------------------------------------------------------
        * OnListItemClick 
        * This function is called when the user clicks on a delete an serial number 
        * Input: Object and EventArgs 
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        public void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            //---------------------------------------
            //Show alert for deleting item
            //---------------------------------------

            var selected = ((ProductSerialListAdapter)_serialListView.Adapter)[e.Position];

            if (!String.IsNullOrWhiteSpace(selected.Serial))
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("Delete Serial");
                builder.SetMessage("Are you sure you want to delete this serial?");
                // The labels are swapped against the button roles: the positive button is "No" and
                // the negative button, "Yes", performs the delete.
                builder.SetPositiveButton("No", (obj, eventArgs) => { });
                builder.SetNegativeButton("Yes", (obj, eventArgs) =>
                        {
                            // The row's serial and the string list are kept in step here; the row
                            // is blanked so it can take the next scan.
                            _scannedSerialNumbers.Remove(selected.Serial);
                            selected.Serial = "";

                            if (_serialCount > 0)
                            {
                                _serialCount--;
                            }

                            RunOnUiThread(() =>
                            {
                                ((ProductSerialListAdapter)_serialListView.Adapter).NotifyDataSetChange();

                                _serialCountTextView.Text = _serialCount + "/" + _outwardsSerialJobDetailList.Count();
                            });
                        });
                builder.SetCancelable(true);
                Dialog dialog = builder.Create();

                dialog.Show();
            }
        }

        /*-------------------------------------------------------------------------------------
         * LoadSerialsAsync 
         * This function loads the Serial numbers 
         * Input: ParcelablePickJob
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
        public async Task LoadSerialsAsync(ParcelablePickJob parcelablePickJob)
        {
            // Group Allocations From
            foreach (var allocationFromPickAllocationIds in parcelablePickJob.PickJob.Allocations.GroupBy(a => a.DocketItemId))
            {
                // Each group key occurs once in the GroupBy, so the replace only matters if the
                // list already held rows from an earlier call.
                var existingJobRecordItem = _outwardsSerialJobDetailList.SingleOrDefault(x => x.AllocationFromId == allocationFromPickAllocationIds.Key);

                if (existingJobRecordItem != null)
                {
                    _outwardsSerialJobDetailList.Remove(existingJobRecordItem);
                }

                _outwardsSerialJobDetailList.Add(new UIPickAllocationOutwardsSerialCapture
                {
                    AllocationFromId = allocationFromPickAllocationIds.Key,
                    PickAllocationIds = allocationFromPickAllocationIds.Select(a => a.AllocationId).ToArray(),
                    DocketId = _docketId,
                    LicensePlateNumber = _selectedLicensePlateNumber,
                    ProductCode = parcelablePickJob.PickJob.ProductCode,
                    ProductDescription = parcelablePickJob.PickJob.ProductDescription,
                    Serial = _selectedSerialNumber
                });
            }

            _serialListView.Adapter = new ProductSerialListAdapter(this, _outwardsSerialJobDetailList);

            // Shows 0 of the row count, for example "0/3"; it is updated on each scan and delete.
            _serialCountTextView.Text = "0/" + _outwardsSerialJobDetailList.Count().ToString();
            var productCode = _outwardsSerialJobDetailList.FirstOrDefault()?.ProductCode;
            _productCodeTextView.Text = !string.IsNullOrWhiteSpace(productCode) ? productCode : "";
        }

        /*-------------------------------------------------------------------------------------
        * OnResume 
        * This function sets up the scanner receiver with a pointer to our scanning fuction
        * Input: N/A
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        protected override void OnResume()
        {
            base.OnResume();

            // Set up the builtin scanner callback
            HelperFunctions.RegisterSuccessfulScan(ProcessScannedSerialBarcodeAsync);

            if (_scannerWasEnabled)
            {
                // Re-enable the scanner
                _ = HelperFunctions.EnableScannerAsync($"{nameof(OutwardsSerialCaptureListActivity)}.{nameof(OnResume)}");
            }
        }


        /*-------------------------------------------------------------------------------------
        * OnPause 
        * This function closes the receiver so we don't accidentally receive any scans 
        * when the scanner listener is off
        * Input: N/A
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        protected override void OnPause()
        {
            base.OnPause();

            // Unregisters before the scanner state is read so a scan arriving during pause is not
            // applied to this list.
            HelperFunctions.UnregisterSuccessfulScan();

            // Remembered so OnResume re-enables the scanner only if it was on when the activity
            // paused.
            _scannerWasEnabled = HelperFunctions.IsHardwareScannerEnabled();
            if (_scannerWasEnabled)
            {
                // Disable the scanner while we're not in this activity
                _ = HelperFunctions.DisableScannerAsync($"{nameof(OutwardsSerialCaptureListActivity)}.{nameof(OnPause)}");
            }
        }

        /*-------------------------------------------------------------------------------------
        * ProcessScannedSerialBarcodeAsync 
        * This function processes the barcode returned from the scan that 
        * should be a serial number and assigns it to the next product
        * Input: The barcode that is returned from the builtin scanner 
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        private async void ProcessScannedSerialBarcodeAsync(string barcode)
        {
            // Enable the scanner while we check the serial
            await HelperFunctions.EnableScannerAsync($"{nameof(OutwardsSerialCaptureListActivity)}.{nameof(ProcessScannedSerialBarcodeAsync)}");

            if (string.IsNullOrWhiteSpace(barcode))
            {
                return;
            }

            // Once every row has a serial, further scans are ignored until a serial is deleted.
            if (_serialCount >= _outwardsSerialJobDetailList.Count())
            {
                return;
            }

            // Parse the scanned-in value, which could be "real" serial or 2D soltera barcode

            var rest = new RestServiceFunctions();
            // Awaited before the count is raised, so two fast scans can both pass the limit check
            // above.
            barcode = await rest.ParseSolteraSerial(barcode, _docketId);

            _serialCount++;

            RunOnUiThread(() =>
            {
                ((ProductSerialListAdapter)_serialListView.Adapter).AddSerialToProduct(barcode, _docketId);
                _serialCountTextView.Text = _serialCount + "/" + _outwardsSerialJobDetailList.Count();
                // Scrolls to one row past the count, for example to position 3 after the 2nd
                // serial.
                _serialListView.SmoothScrollToPosition((_serialCount + 1));
            });

            _scannedSerialNumbers.Add(barcode);
        }

        /*-------------------------------------------------------------------------------------
        * OnStart 
        * This function resets the alarm for the log out monitor
        * Input: N/A
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        protected override void OnStart()
        {
            base.OnStart();
            IdleLogoutMonitor.Instance.ResetAlarm();
        }

        /*-------------------------------------------------------------------------------------
        * OnDestroy 
        * This function is called when the activity is destroyed and cleans up the allocated memory 
        * Input: N/A
        * Return: N/A
        *-------------------------------------------------------------------------------------*/
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_serialListView != null)
            {
                _serialListView.Adapter = null;
                _serialListView.Dispose();
                _serialListView = null;
            }
            // Disposes the services resolved in OnCreate.
            _scope.Dispose();
        }

        /*-------------------------------------------------------------------------------------
         * CloseActivity 
         * Closes the activity with a slide transition
         * Input: N/A
         * Return: N/A
         *-------------------------------------------------------------------------------------*/
		private void CloseActivity()
		{
			Finish();
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_top);
		}
	}
}
