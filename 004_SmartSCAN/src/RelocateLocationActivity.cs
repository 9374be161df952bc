/*
 * Lets the user pick one licence plate of a product to relocate. It starts from the stock rows in
 * Database.Instance.StockList and the product details passed in through PutIntentData. Each
 * entered barcode goes to QueryBarcode: a match on a row's licence plate number or SSCC finishes
 * at once; otherwise the barcode is checked on the server as a warehouse location and the rows are
 * narrowed to that storage bin. A direct match, a single remaining row, or a tap on a listed row
 * each ends the screen with Result.Ok and the plate number in the licensePlate extra.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using VELVATRO.DTO.SmartSCAN.WMS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    [Activity(Theme = "@style/ActivityTheme", Label = "RelocateLocationActivity")]
    public class RelocateLocationActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// The six fields below are filled from the Intent extras written by PutIntentData.
        /// </summary>
        private string _scannedBarcode = "";
        private string _scannedProductCode = "";
        private string _scannedProductDescription = "";
        private string _scannedProductGtin8 = "";
        private string _scannedProductGtin13 = "";
        private string _scannedProductGtin14 = "";

        private ListView _listView;
        private ImageButton _clearButton;
        private TextView _product;
        private TextView _gtinLabel;
        private TextView _gtinValue;
        private TextView _locationValue;

        private StockSelectLicencePlateAdapter _stockListAdapter;
        private List<DTDetailedStockOnHand> _stockList;

        /// <summary>
        /// These key names must match the GetStringExtra calls in OnCreate.
        /// </summary>
        public static void PutIntentData(Intent intent, string barcode, string productCode, string productDescription,
            string productGtin8, string productGtin13, string productGtin14)
        {
            intent.PutExtra("_scannedBarcode", barcode);
            intent.PutExtra("_scannedProductCode", productCode);
            intent.PutExtra("_scannedProductDescription", productDescription);
            intent.PutExtra("_scannedProductGtin8", productGtin8);
            intent.PutExtra("_scannedProductGtin13", productGtin13);
            intent.PutExtra("_scannedProductGtin14", productGtin14);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_relocate_location);

            _scannedBarcode = Intent.GetStringExtra("_scannedBarcode");
            _scannedProductCode = Intent.GetStringExtra("_scannedProductCode");
            _scannedProductDescription = Intent.GetStringExtra("_scannedProductDescription");
            _scannedProductGtin8 = Intent.GetStringExtra("_scannedProductGtin8");
            _scannedProductGtin13 = Intent.GetStringExtra("_scannedProductGtin13");
            _scannedProductGtin14 = Intent.GetStringExtra("_scannedProductGtin14");

            CreateControlObjects();

            // QueryBarcode is passed to the base class setup, and it reads _barcodeEntry, which
            // comes from that base class.
            InitialiseAbstract(savedInstanceState, QueryBarcode);

            _product.Text = $"({_scannedProductCode}) {_scannedProductDescription}";
            _locationValue.Text = "";

            DisplayGTINValue();

            // Get our data
            _stockList = Database.Instance.StockList?.ToList();
            UpdateDisplayedStock();

            DebugLogWriter.Instance.WriteLog("RelocateScanLocation.OnCreate");
        }


        private void CreateControlObjects()
        {
            _listView = FindViewById<ListView>(Resource.Id.locationLPList);
            _listView.ItemClick += OnListItemClick;
            _listView.FastScrollEnabled = true;

            _clearButton = FindViewById<ImageButton>(Resource.Id.clearEntryButton);
            // This clears only the entry text; it does not reset the location filter or the list.
            _clearButton.Click += (a, d) =>
            {
                _barcodeEntry.Text = "";
            };

            _product = FindViewById<TextView>(Resource.Id.productInfo);
            _gtinLabel = FindViewById<TextView>(Resource.Id.gtinLabel);
            _gtinValue = FindViewById<TextView>(Resource.Id.gtinValue);
            _locationValue = FindViewById<TextView>(Resource.Id.locationValue);
        }

        private void DisplayGTINValue()
        {
            // The GTINs are checked in the order GTIN8, GTIN13, GTIN14, and the first non-blank
            // one equal to the scanned barcode is shown. For example, if the barcode equals only
            // the GTIN13, the label reads GTIN13: and the value shows that code.
            if (!string.IsNullOrWhiteSpace(_scannedProductGtin8) && _scannedProductGtin8 == _scannedBarcode)
            {
                _gtinLabel.Text = "GTIN8:";
                _gtinValue.Text = _scannedProductGtin8;
            }
            else if (!string.IsNullOrWhiteSpace(_scannedProductGtin13) && _scannedProductGtin13 == _scannedBarcode)
            {
                _gtinLabel.Text = "GTIN13:";
                _gtinValue.Text = _scannedProductGtin13;
            }
            else if (!string.IsNullOrWhiteSpace(_scannedProductGtin14) && _scannedProductGtin14 == _scannedBarcode)
            {
                _gtinLabel.Text = "GTIN14:";
                _gtinValue.Text = _scannedProductGtin14;
            }
            else
            {
                // When nothing matches, the value is blanked and the label keeps whatever text the
                // layout gave it.
                _gtinValue.Text = "";
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestoryAbstract();

            if (_stockListAdapter != null)
            {
                _stockListAdapter.Dispose();
                _stockListAdapter = null;
            }

            // Clear empties whichever list the field points to at this moment. Before any location
            // filter, that is this screen's own copy of Database.Instance.StockList.
            if (_stockList != null)
            {
                _stockList.Clear();
                _stockList = null;
            }
        }

        private async void QueryBarcode()
        {
            string barcode = _barcodeEntry.Text.Trim();

            HideSoftInput();
            // The scanner stays off while the barcode is handled. The error paths turn it back on
            // through OkDialogButtonClick.
            DisableScanner();

            DebugLogWriter.Instance.WriteLog("RelocateLocationActivity.QueryBarcode: " + barcode);


            // Check if already scanned an license plate
            DTDetailedStockOnHand stockItem = null;
            if (_stockList != null)
            {
                // scanned barcode is license plate number
                stockItem = _stockList.Where(f => f.LicensePlate.Number == barcode ||
                                                    (!string.IsNullOrWhiteSpace(f.Sscc) && f.Sscc == barcode)).FirstOrDefault();
            }

            if (stockItem != null)
            {
                DebugLogWriter.Instance.WriteLog($"RelocateScanLocation.LicenseScanned - [{stockItem.LicensePlate.Number}]");


                // The caller receives the plate number in the licensePlate extra, and the other
                // two exits use the same key.
                Intent intent = new Intent();
                intent.PutExtra("licensePlate", stockItem.LicensePlate.Number);
                SetResult(Result.Ok, intent);
                Finish();
                OverridePendingTransition(Resource.Animation.animate_slide_in_left, Resource.Animation.animate_no_slide);
            }
            else
            {
                // The list is hidden while the server is queried; UpdateDisplayedStock makes it
                // visible again.
                _listView.Visibility = ViewStates.Gone;

                ShowSearchingDialog();

                DebugLogWriter.Instance.WriteLog("RelocateLocationActivity.QueryLocationBarcode.");

                try
                {
                    RestServiceFunctions rest = new RestServiceFunctions();
                    DTOCheckWmsLocationResponse response = await rest.CheckWHLocationName(barcode);
                    // Back on UI Thread after await
                    HandleQueryLocationResponse(response, rest);
                }
                catch (Exception ex)
                {
                    HandleQueryException(ex);
                }
            }
        }

        private void HandleQueryLocationResponse(DTOCheckWmsLocationResponse response, RestServiceFunctions rest)
        {
            // A null response is treated as a failed call and reported with rest.LastResponseCode.
            if (response == null)
            {
                DismissSearchDialog();
                DebugLogWriter.Instance.WriteLog("RelocateLocationActivity.QueryLocationBarcode. Error:" + rest.LastResponseCode);
                HelperFunctions.ShowInfoDialog(this, "Scan Location Error", "Query Response: " + rest.LastResponseCode, OkDialogButtonClick);
            }
            else if (response.StorageBinId <= 0)
            {
                DismissSearchDialog();
                DebugLogWriter.Instance.WriteLog("RelocateLocationActivity.QueryLocationBarcode - Couldn't find location.");
                HelperFunctions.ShowInfoDialog(this, "Scan Location Error", "Couldn't find location.", OkDialogButtonClick);
            }
            else
            {
                // Filter by location Id
                _stockList = _stockList.Where(x => x.StorageBin.Id == response.StorageBinId).ToList();
                _locationValue.Text = response.fullName;

                // Exactly one row in the bin finishes without asking. Zero rows or several rows
                // are shown in the list instead.
                if (_stockList.Count == 1)
                {
                    // Finish
                    string licencePlate = _stockList[0].LicensePlate.Number;
                    string location = _stockList[0].StorageBin.FullName;

                    DebugLogWriter.Instance.WriteLog("RelocateLocationActivity.QueryLocationBarcode - AvailableStock:" + licencePlate + " Location:" + location);

                    Intent intent = new Intent();
                    intent.PutExtra("licensePlate", licencePlate);
                    SetResult(Result.Ok, intent);
                    Finish();
                    OverridePendingTransition(Resource.Animation.animate_slide_in_left, Resource.Animation.animate_no_slide);
                }
                else
                {
                    // update list
                    UpdateDisplayedStock();
                    DismissSearchDialog();
                }
            }

            // This runs for every outcome, so the next scan starts from an empty entry.
            _barcodeEntry.Text = "";
        }

        private void UpdateDisplayedStock()
        {
            // The old adapter is disposed before a new one is built over the current _stockList.
            if (_stockListAdapter != null)
            {
                _stockListAdapter.Dispose();
            }
            _stockListAdapter = new StockSelectLicencePlateAdapter(this, _stockList);
            _listView.Adapter = _stockListAdapter;
            _listView.Visibility = ViewStates.Visible;
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        private void HandleQueryException(Exception ex)
        {
            // Plays the error sound and hands the exception to the shared helper. The OK button of
            // the helper's dialog calls OkDialogButtonClick, which turns the scanner back on.
            PlaySound.PlayNotification(this, Resource.Raw.error01);
            DismissSearchDialog();
            string msg = $"PickLocationActivity.QueryAvailableScannedItem [{_barcodeEntry.Text}]";

            HelperFunctions.HandleQueryException(ex, msg, OkDialogButtonClick, this);
        }

        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes the adapter, which was built from the current, possibly
            // filtered, list.
            string licencePlate = _stockListAdapter[e.Position].LicensePlate.Number;
            DebugLogWriter.Instance.WriteLog($"RelocateScanLocation.StockLicensePlate SELECTED - [{licencePlate}]");

            Intent intent = new Intent();
            intent.PutExtra("licensePlate", licencePlate);
            SetResult(Result.Ok, intent);
            Finish();
            OverridePendingTransition(Resource.Animation.animate_slide_in_left, Resource.Animation.animate_no_slide);
        }
    }
}
