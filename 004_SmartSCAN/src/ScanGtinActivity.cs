/*
 * Confirms a pick by scanning the product's barcode a set number of times. The pick job comes from
 * Database.Instance.SelectedPickJob, and the docket number and count come from PutIntentData. Each
 * entered barcode goes to QueryBarcode, which accepts it only if it equals the job's GTIN8, GTIN13
 * or GTIN14. Each accepted scan moves one unit from remaining to scanned and, once none remain,
 * finishes with Result.Ok. A wrong code shows an error next to a cross image and waits for the
 * next scan. Every scan, good or bad, is logged to the server with the docket number, licence
 * plate and barcode.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Text;

namespace SmartSCAN
{
    [Activity(Theme = "@style/ActivityTheme", Label = "ScanGtinActivity")]
    public class ScanGtinActivity : ScanEntryActivityBase
    {
        string _docketNumber = "";

        private TextView _product;
        private TextView _qtyScanned;
        private TextView _qtyRemaining;
        private ImageView _responseImage;
        private TextView _responseText;

        /// <summary>
        /// Read from the shared Database in OnCreate, so SelectedPickJob must be set before this
        /// screen starts.
        /// </summary>
        private SmartSCAN.UIClasses.UIPickJob _pickJob;

        private Database _database;

        /// <summary>
        /// The remaining count starts from the _quantity extra, defaults to 1 when that extra is
        /// missing, and drops by one for each good scan.
        /// </summary>
        private int _quantity;
        /// <summary>
        /// Starts at 0 and rises by one for each good scan.
        /// </summary>
        private int _scannedQuantity;

        public static void PutIntentData(Intent intent, string docketNumber, int quantity)
        {
            intent.PutExtra("_docketNumber", docketNumber);
            intent.PutExtra("_quantity", quantity);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_scan_gtin);

            DebugLogWriter.Instance.WriteLog("ScanGtinActivity.OnCreate");
            _database = Database.Instance;
            _pickJob = _database.SelectedPickJob;

            _docketNumber = Intent.GetStringExtra("_docketNumber");
            _quantity = Intent.GetIntExtra("_quantity", 1);

            CreateActivityControls();
            // The error fields start out invisible and are made visible only by ShowResponseError.
            HideResponseFields();
            InitialiseAbstract(savedInstanceState, QueryBarcode);

            _product.Text = $"({_pickJob.ProductCode}) {_pickJob.ProductDescription}";

            UpdateScannedQuantities();
        }

        private void CreateActivityControls()
        {
            _product = FindViewById<TextView>(Resource.Id.productValue);
            _qtyScanned = FindViewById<TextView>(Resource.Id.scannedQuantityValue);
            _qtyRemaining = FindViewById<TextView>(Resource.Id.remainingQuantityValue);
            _responseImage = FindViewById<ImageView>(Resource.Id.imageSiblingImage);
            _responseText = FindViewById<TextView>(Resource.Id.imageSiblingText);
        }

        private void UpdateScannedQuantities()
        {
            _qtyScanned.Text = _scannedQuantity.ToString();
            // The remaining label shows _quantity itself, which QueryBarcode counts down.
            _qtyRemaining.Text = _quantity.ToString();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // Returning Canceled lets the caller tell a back-out apart from a completed set of
            // scans.
            SetResult(Result.Canceled);
            Finish();
            OverridePendingTransition(Resource.Animation.animate_slide_in_left, Resource.Animation.animate_no_slide);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            DestoryAbstract();

            // The selected pick job is cleared from the shared Database when this screen is
            // finishing, so the caller cannot read it afterwards.
            if (IsFinishing)
            {
                _database.SelectedPickJob = null;
            }
            _pickJob = null;
        }

        private void QueryBarcode()
        {
            string barcode = _barcodeEntry.Text.Trim();

            // The same info text is used in both the success log line and the INVALID log line.
            string info = "Dkt#:" + _docketNumber +
                          " - DetailLP:" + _pickJob.LicensePlateNumber +
                          " - Scanned:" + barcode;

            HideSoftInput();
            DisableScanner();
            ShowSearchingDialog();

            // A match with any one of the three GTINs counts. For example, with _quantity 3, three
            // matching scans give scanned 1, 2, 3 and remaining 2, 1, 0, and the third scan
            // finishes the screen.
            if (barcode == _pickJob.ProductGtin8 || barcode == _pickJob.ProductGtin13 || barcode == _pickJob.ProductGtin14)
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                rest.LogInformation("Scan Gtin - " + info, true);

                // update scanned quantities
                _scannedQuantity += 1;
                _quantity -= 1;
                UpdateScannedQuantities();

                PlaySound.PlayNotification(this, Resource.Raw.pickok);

                if (_quantity == 0)
                {
                    // Reaching zero ends the screen with Ok. IsFinishing is then true in
                    // OnDestroy, which clears SelectedPickJob.
                    SetResult(Result.Ok);
                    Finish();
                    OverridePendingTransition(Resource.Animation.animate_slide_in_left, Resource.Animation.animate_no_slide);
                }
                else
                {
                    // Units remain, so the screen is reset for the next scan.
                    DismissSearchDialog();
                    EnableScanner();
                    _barcodeEntry.Text = "";
                }
            }
            else
            {
                PlaySound.PlayNotification(this, Resource.Raw.error01);

                StringBuilder msg = new StringBuilder();
                msg.AppendLine("Scanned Barcode:");
                msg.AppendLine(barcode);
                msg.AppendLine("is invalid");

                // Shows the three-line message next to a cross image.
                ShowResponseError(msg.ToString());

                DismissSearchDialog();
                EnableScanner();
                _barcodeEntry.Text = "";

                RestServiceFunctions rest = new RestServiceFunctions();
                // The invalid scan is logged after the screen has been reset, marked INVALID.
                rest.LogInformation("Scan Gtin - " + info + " - INVALID", true);
            }
        }

        private void ShowResponseError(string errorText)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error01);

            // Response
            _responseText.Visibility = ViewStates.Visible;
            _responseText.Text = errorText;
            _responseImage.Visibility = ViewStates.Visible;
            _responseImage.SetImageResource(Resource.Drawable.cross);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.textErrorResponse);
        }

        private void HideResponseFields()
        {
            // Response
            _responseText.Visibility = ViewStates.Invisible;
            _responseImage.Visibility = ViewStates.Invisible;
            _responseText.Text = "";
        }

    }
}
