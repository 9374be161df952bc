/*
 * Captures one serial number for a product during inbound receiving and returns it to the calling
 * activity. The caller fills the intent through PutIntentData, and OnCreate reads the same keys
 * back and shows the licence plate, product code and description. A serial can be typed or
 * scanned. Pressing Done rejects disallowed barcodes, then runs two requests together: one asks
 * the stock service whether the serial already exists, and for debtor owners the other fetches the
 * debtor's WMS settings. A new serial finishes with Result.Ok and a "Serial" extra, while an
 * existing one raises an alert whose Continue path is controlled by the debtor's unique-serial
 * setting. The scan callback is registered in OnResume and removed in OnPause, and the hardware
 * scanner state is saved on pause and restored on resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared;
using Microsoft.Extensions.DependencyInjection;

namespace SmartSCAN
{
    [Activity(Label = "InwardsSerialCaptureActivity", Theme = "@style/ActivityTheme")]
    public class InwardsSerialCaptureActivity : Activity
    {
        private TextView _inwardsLicensePlateValue;
        private TextView _inwardsProductCodeValue;
        private TextView _inwardsProductDescriptionValue;
        private EditText _inwardsSerialValue;
        private Button _cancelButton;
        private Button _doneButton;

        private bool _scannerWasEnabled;
        private int _docketId;
        private int _accountOwnerId;
        private int _accountOwnerRecordTypeId;
        private IList<string> _disallowedBarcodes;
        private IServiceScope _scope;
        private IStockService _stockApiService;
        private IDebtorService _debtorApiService;

        public string LicensePlate { get; set; }

        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        /// <summary>
        /// The extra keys written here must match the keys OnCreate reads, including the
        /// underscore-prefixed ones.
        /// </summary>
        public static void PutIntentData(Intent intent, string licensePlate, string productCode, string productDescription,
            int docketId, int accountOwnerId, int accountOwnerRecordTypeId, IEnumerable<string> disallowedBarcodes)
        {
            intent.PutExtra("LicensePlate", licensePlate);
            intent.PutExtra("ProductCode", productCode);
            intent.PutExtra("ProductDescription", productDescription);
            intent.PutExtra("_docketId", docketId);
            intent.PutExtra("_accountOwnerId", accountOwnerId);
            intent.PutExtra("_accountOwnerRecordTypeId", accountOwnerRecordTypeId);
            intent.PutStringArrayListExtra("_disallowedBarcodes", disallowedBarcodes.ToArray());
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Receiving_MarkIn_SerialCapture_InwardsSerialCapture);

            _scope = Startup.CreateScope();
            _stockApiService = _scope.ServiceProvider.GetRequiredService<IStockService>();
            _debtorApiService = _scope.ServiceProvider.GetRequiredService<IDebtorService>();

            LicensePlate = Intent.GetStringExtra("LicensePlate");
            ProductCode = Intent.GetStringExtra("ProductCode");
            ProductDescription = Intent.GetStringExtra("ProductDescription");
            // Missing integer extras default to 0.
            _docketId = Intent.GetIntExtra("_docketId", 0);
            _accountOwnerId = Intent.GetIntExtra("_accountOwnerId", 0);
            _accountOwnerRecordTypeId = Intent.GetIntExtra("_accountOwnerRecordTypeId", 0);
            _disallowedBarcodes = Intent.GetStringArrayListExtra("_disallowedBarcodes");

            _inwardsLicensePlateValue = FindViewById<TextView>(Resource.Id.inwardsLicensePlateValue);
            _inwardsLicensePlateValue.Text = LicensePlate;
            _inwardsProductCodeValue = FindViewById<TextView>(Resource.Id.inwardsProductCodeValue);
            _inwardsProductCodeValue.Text = ProductCode;
            _inwardsProductDescriptionValue = FindViewById<TextView>(Resource.Id.inwardsProductDescriptionValue);
            _inwardsProductDescriptionValue.Text = ProductDescription;

            _inwardsSerialValue = FindViewById<EditText>(Resource.Id.inwardsSerialValue);
            _inwardsSerialValue.TextChanged += InwardsSerialValueTextOnChanged;
            // Input is capped at 75 characters, whether typed or pasted.
            _inwardsSerialValue.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(75) });

            _cancelButton = FindViewById<Button>(Resource.Id.inwardsSerialCaptureCancelButton);
            _cancelButton.Click += OnCancelSerialCaptureClick;

            _doneButton = FindViewById<Button>(Resource.Id.inwardsSerialCaptureDoneButton);
            _doneButton.Click += OnCompleteSerialCaptureClickAsync;

            // The scanner is enabled without awaiting, so the view can finish setting up before
            // the scanner is ready.
            HelperFunctions.EnableScannerAsync($"{nameof(InwardsSerialCaptureActivity)}.{nameof(OnCreate)}", this, _inwardsSerialValue);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _scope.Dispose();
        }

        private void ProcessIncomingBarcodeScan(string barcode)
        {
            RunOnUiThread(() =>
                {
                    var previousBarcode = _inwardsSerialValue.Text;
                    // Scanning the value that is already in the field presses Done. For example,
                    // scanning "ABC" fills the field, and scanning "ABC" again submits it. The
                    // field is then set to the same text.
                    if (!string.IsNullOrWhiteSpace(previousBarcode) && barcode == previousBarcode)
                    {
                        _doneButton.CallOnClick();
                    }

                    _inwardsSerialValue.Text = barcode;
                });
        }

        private void InwardsSerialValueTextOnChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Done is enabled by the first non-blank text, and clearing the field does not disable
            // it here. Each non-blank change also re-enables the scanner.
            if (!string.IsNullOrWhiteSpace(e.Text.ToString()))
            {
                _doneButton.Enabled = true;
                HelperFunctions.EnableScannerAsync($"{nameof(InwardsSerialCaptureActivity)}.{nameof(InwardsSerialValueTextOnChanged)}", this, _inwardsSerialValue);
            }
        }

        public void OnCancelSerialCaptureClick(object sender, EventArgs e)
        {
            Finish();
            OverridePendingTransition(Resource.Animation.short_fade_in, Resource.Animation.short_fade_out);
        }

        public async void OnCompleteSerialCaptureClickAsync(object sender, EventArgs e)
        {
            // The comparison ignores case, so "abc123" is rejected when "ABC123" is disallowed.
            if (_disallowedBarcodes.Contains(_inwardsSerialValue.Text, StringComparer.OrdinalIgnoreCase))
            {
                ShowError("An invalid serial was provided. Product Codes or GTINs are not allowed.");
                return;
            }

            var fetchSerialExists = _stockApiService
            .SerialExistsAsync(_inwardsSerialValue.Text, Database.Instance.WarehouseId, _accountOwnerId, _accountOwnerRecordTypeId);

            // Owners that are not debtors get an already-successful result with a null value, so
            // this step cannot fail for them, and enforcement falls back to false below.
            var fetchWmsSettings = _accountOwnerRecordTypeId == RecordType.Debtor.Id ? _debtorApiService.GetDebtorWmsSettingsAsync(_accountOwnerId) :
             Task.FromResult<IResult<Obdero.Contracts.Frontend.Debtors.GetWmsSettings.IDebtorWmsSettings>>(
                 DTResult<Obdero.Contracts.Frontend.Debtors.GetWmsSettings.IDebtorWmsSettings>.Succeed(null));

            // Both requests run at the same time, and the awaits that follow only unwrap results
            // that have already completed.
            await Task.WhenAll(fetchSerialExists, fetchWmsSettings);

            var serialExistsResult = await fetchSerialExists;
            var wmsSettingsResult = await fetchWmsSettings;

            var errors = new List<string>();
            if (!serialExistsResult.HasSucceeded)
            {
                // Failures from both requests are gathered, each headed by its own summary line,
                // and shown together in one dialog.
                errors.AddRange(serialExistsResult.Errors.Prepend("Failed to check if serial exists."));
            }

            if (!wmsSettingsResult.HasSucceeded)
            {
                errors.AddRange(wmsSettingsResult.Errors.Prepend("Failed to get Debtor WMS settings."));
            }

            if (!errors.Any())
            {
                var serialExists = serialExistsResult.Value.SerialExists;
                // A null settings value, as for non-debtor owners, means unique scanning is not
                // enforced.
                var enforceUniqueSerialScanning = wmsSettingsResult.Value?.EnforceUniqueSerialScanning ?? false;

                if (serialExists)
                {
                    // The serial is saved before the field may be cleared, so the alert can still
                    // name it.
                    var serial = _inwardsSerialValue.Text;
                    if (enforceUniqueSerialScanning)
                    {
                        _inwardsSerialValue.Text = "";
                    }

                    // The flag after the message is false when uniqueness is enforced. Continue
                    // returns whatever the field holds at that moment, which is still the serial
                    // only when enforcement is off.
                    HelperFunctions.DisplayAlertDialog(this, "Serial Capture", "Serial: " + serial + " has already been used!",
                        !enforceUniqueSerialScanning,
                        "Continue", (a, d) =>
                        {
                            var returnIntent = new Intent();
                            returnIntent.PutExtra("Serial", _inwardsSerialValue.Text);
                            SetFinishedResult(Result.Ok, returnIntent);
                        },
                        true,
                        "Try Again", (a, d) =>
                        {
                            RunOnUiThread(() =>
                            {
                                _inwardsSerialValue.Text = "";
                            });
                        }, true);
                }
                else
                {
                    var returnIntent = new Intent();
                    returnIntent.PutExtra("Serial", _inwardsSerialValue.Text);
                    SetFinishedResult(Result.Ok, returnIntent);
                }
            }
            else
            {
                ShowError(string.Join(System.Environment.NewLine, errors));
            }
        }

        /// <summary>
        /// Every error path goes through this dialog. Its Try Again button clears the field on the
        /// UI thread, ready for a fresh scan.
        /// </summary>
        private void ShowError(string error)
        {
            HelperFunctions.DisplayAlertDialog(this, "Serial Capture", error, true,
                "Try Again", (a, d) =>
                {
                    RunOnUiThread(() =>
                    {
                        _inwardsSerialValue.Text = "";
                    });
                }, false, "", null, true);
        }

        /// <summary>
        /// Sets the activity result with or without data, then closes with the same fade used by
        /// Cancel.
        /// </summary>
        public void SetFinishedResult(Result result, Intent returnIntent = null)
        {
            if (returnIntent != null)
            {
                SetResult(result, returnIntent);
            }
            else
            {
                SetResult(result);
            }

            Finish();
            OverridePendingTransition(Resource.Animation.short_fade_in, Resource.Animation.short_fade_out);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The callback is active only while the activity is in the foreground, because OnPause
            // unregisters it.
            HelperFunctions.RegisterSuccessfulScan(ProcessIncomingBarcodeScan);
            if (_scannerWasEnabled)
            {
                HelperFunctions.EnableScannerAsync($"{nameof(InwardsSerialCaptureActivity)}.{nameof(OnResume)}");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            HelperFunctions.UnregisterSuccessfulScan();
            // Records whether the hardware scanner was on, so OnResume turns it back on only in
            // that case. Before the first pause the flag is false.
            _scannerWasEnabled = HelperFunctions.IsHardwareScannerEnabled();
            if (_scannerWasEnabled)
            {
                HelperFunctions.DisableScannerAsync($"{nameof(InwardsSerialCaptureActivity)}.{nameof(OnPause)}");
            }
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();

            // Returns Canceled with no serial to the caller.
            SetFinishedResult(Result.Canceled);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Restarts the idle logout alarm each time the activity starts.
            IdleLogoutMonitor.Instance.ResetAlarm();
        }
    }
}
