/*
 * Lets the user choose how many pick-put units to take from one source license plate for a
 * replenishment job, then returns that choice to the calling activity. The caller packs the job
 * and source with PutIntentData and reads the answer with GetIntentResult. The quantity lives in
 * _pickPutQuantity and changes only through SetPickPutQuantity, which clamps it between zero and
 * the whole units available and keeps the text field and buttons in step. Pressing confirm, or
 * scanning the job's license plate or the source's license plate, ends the activity with an Ok
 * result.
 */
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using SmartSCAN.UIClasses;
using SmartSCAN.Activities.DTClasses;
using Android.Content;

namespace SmartSCAN.Activities.WMS
{
    [Activity(Theme = "@style/ActivityTheme")]
    public class ReplenishmentJobSourceActivity : ScanEntryActivityBase
    {
        #region Controls

        private TextView _header;
        private ImageButton _clearButton;

        private TextView _product;
        private TextView _fromLocation;
        private TextView _sourceLicensePlate;
        private TextView _sourceAvailableQuantity;
        private TextView _sourceSuggestedQuantity;
        private TextView _toLocation;
        private TextView _replenishmentLicensePlate;

        private EditText _pickPutQuantityField;
        /// <summary>
        /// Counted in pick-put units, not base units; it starts at 0 until InitialiseControls sets
        /// it.
        /// </summary>
        private int _pickPutQuantity;

        private Button _decrementButton;
        private Button _incrementButton;
        private Button _confirmButton;

        #endregion

        private UIReplenishmentJob _replenishmentJob;
        private UIReplenishmentJobSource _sourceStock;

        #region Setup

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ReplenishmentJobSourceActivity);

            DebugLogWriter.Instance.WriteLog("ReplenishmentJobSourceActivity.OnCreate");

            InitialiseAbstract(savedInstanceState, () =>
            {
                HandleBarcodeScanned(_barcodeEntry.Text);
            });

            // Intent data must load first, and controls must be found, before InitialiseControls
            // uses both.
            LoadIntentData();
            LoadControls();
            InitialiseControls();
        }

        public static void PutIntentData(Intent intent, UIReplenishmentJob replenishmentJob, UIReplenishmentJobSource sourceStock)
        {
            intent.PutExtra("_replenishmentJob", replenishmentJob);
            intent.PutExtra("_sourceStock", sourceStock);
        }

        public static DTUpdateReplenishmentSourceResult GetIntentResult(Intent intent)
        {
            // A missing extra reads as 0 for either value.
            var licensePlateId = intent.GetIntExtra("LicensePlateId", 0);
            var pickPutQuantity = intent.GetIntExtra("_pickPutQuantity", 0);

            return new DTUpdateReplenishmentSourceResult
            {
                LicensePlateId = licensePlateId,
                PickPutQuantity = pickPutQuantity
            };
        }

        private void LoadIntentData()
        {
            // The keys here must match those written by PutIntentData, or both fields come back
            // null.
            _replenishmentJob = Intent.GetParcelableExtra("_replenishmentJob") as UIReplenishmentJob;
            _sourceStock = Intent.GetParcelableExtra("_sourceStock") as UIReplenishmentJobSource;
        }

        private void LoadControls()
        {
            _header = FindViewById<TextView>(Resource.Id.header);
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);

            _product = FindViewById<TextView>(Resource.Id.product);
            _fromLocation = FindViewById<TextView>(Resource.Id.fromLocation);
            _sourceLicensePlate = FindViewById<TextView>(Resource.Id.sourceLicensePlate);
            _sourceAvailableQuantity = FindViewById<TextView>(Resource.Id.sourceAvailableQuantity);
            _sourceSuggestedQuantity = FindViewById<TextView>(Resource.Id.sourceSuggestedQuantity);
            _toLocation = FindViewById<TextView>(Resource.Id.toLocation);
            _replenishmentLicensePlate = FindViewById<TextView>(Resource.Id.replenishmentLicensePlate);

            _pickPutQuantityField = FindViewById<EditText>(Resource.Id.pickPutQuantityField);

            _decrementButton = FindViewById<Button>(Resource.Id.decrementButton);
            _incrementButton = FindViewById<Button>(Resource.Id.incrementButton);
            _confirmButton = FindViewById<Button>(Resource.Id.confirmButton);
        }

        private void InitialiseControls()
        {
            _header.Text = "Replenishment Job" + " - " + _replenishmentJob.Number;
            _clearButton.Click += (a, d) => _barcodeEntry.Text = "";

            _product.Text = $"({_replenishmentJob.ProductCode}) {_replenishmentJob.ProductDescription}";
            _fromLocation.Text = _sourceStock.StorageBinFullName;
            _sourceLicensePlate.Text = _sourceStock.LicensePlateNumber;
            _sourceAvailableQuantity.Text = _sourceStock.AvailableQuantitySummary;
            _sourceSuggestedQuantity.Text = _sourceStock.SuggestedQuantitySummary;
            _toLocation.Text = _replenishmentJob.StorageBinFullName;
            _replenishmentLicensePlate.Text = _replenishmentJob.LicensePlateNumber;

            // Converts the selected base quantity to whole pick-put units by integer division; for
            // example, 24 base units with a conversion of 12 gives 2.
            SetPickPutQuantity(prev => _sourceStock.SelectedBaseQuantity / _sourceStock.PickPutProductUomBaseConversion);

            _incrementButton.Click += (a, d) =>
            {
                SetPickPutQuantity(prev => prev + 1);
            };

            _decrementButton.Click += (a, d) =>
            {
                SetPickPutQuantity(prev => prev - 1);
            };

            _pickPutQuantityField.TextChanged += (a, d) =>
            {
                // Text that does not parse, such as an empty field, keeps the previous quantity.
                SetPickPutQuantity(prev => int.TryParse(_pickPutQuantityField.Text, out var quantity) ? quantity : prev);
            };

            _confirmButton.Click += (a, d) => ConfirmQuantity();
        }

        #endregion

        #region Methods

        private void HandleBarcodeScanned(string barcode)
        {
            //Disable control adapter while the barcode is being processed
            DisableScanner();

            // Either license plate counts as confirmation; any other barcode plays the error tone,
            // shows why, and clears the entry.
            if (barcode == _replenishmentJob.LicensePlateNumber || barcode == _sourceStock.LicensePlateNumber)
            {
                ConfirmQuantity();
            }
            else
            {
                PlaySound.PlayNotification(this, Resource.Raw.err_tone_hi_lo, false);
                HelperFunctions.ShowInfoDialog(this, "Unknown Barcode", $"Scanned barcode '{barcode}' didn't match the RPLP, or the LPN of the source stock.");
                _barcodeEntry.Text = "";
            }

            //Enable the control adapter once the barcode has been completely processed
            EnableScanner();
        }

        /// <summary>
        /// The update function receives the current quantity and returns the requested one, so
        /// buttons, typing and the initial value all go through the same clamping.
        /// </summary>
        private void SetPickPutQuantity(Func<int, int> updateValue)
        {
            var prevQuantity = _pickPutQuantity;
            var newQuantity = updateValue.Invoke(prevQuantity);

            // Besides skipping no-op updates, this stops a loop: writing the field below fires
            // TextChanged again, which reparses the same number and returns here.
            if (newQuantity == prevQuantity)
                return;

            // The maximum is the number of whole pick-put units available, rounded down; 30 base
            // units with a conversion of 12 gives 2, so typing 5 becomes 2.
            var maxValue = _sourceStock.AvailableBaseQuantity / _sourceStock.PickPutProductUomBaseConversion;

            _pickPutQuantity = newQuantity;

            if (_pickPutQuantity <= 0)
            {
                _pickPutQuantity = 0;
            }
            else if (_pickPutQuantity >= maxValue)
            {
                _pickPutQuantity = maxValue;
            }

            // Each button is disabled at the limit it would cross.
            _decrementButton.Enabled = _pickPutQuantity > 0;
            _incrementButton.Enabled = _pickPutQuantity < maxValue;

            _pickPutQuantityField.Text = _pickPutQuantity.ToString();
            // Keeps the cursor at the end of the rewritten text so typing continues after the
            // digits.
            _pickPutQuantityField.SetSelection(_pickPutQuantityField.Text.Length);
        }

        private void ConfirmQuantity()
        {
            var resultData = new Intent();
            // These keys must match the ones read by GetIntentResult.
            resultData.PutExtra("LicensePlateId", _sourceStock.LicensePlateId);
            resultData.PutExtra("_pickPutQuantity", _pickPutQuantity);

            SetResult(Result.Ok, resultData);
            Finish();
        }

        #endregion
    }
}
