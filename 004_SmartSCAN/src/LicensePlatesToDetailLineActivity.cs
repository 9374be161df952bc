/*
 * Shows the detail line chosen on the previous screen together with the license plates already
 * applied to it, and lets the user scan new plates onto that line. A scan flows from QueryBarcode
 * to AddLPAsync. AddLPAsync checks the plate count against the line quantity, validates the
 * barcode locally with LPIsValid, and asks the server whether the plate is used elsewhere. It then
 * saves the plate and reloads the list through LoadLPListAsync. Tapping a plate stores it as
 * Database.Instance.CurrentlySelectedLicensePlate and opens LicensePlateActivity for a result; an
 * Ok result triggers another reload. Each reload writes the plate count back to the shared detail
 * line and colours the quantity field.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Symbol.Emdk.Barcode;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    [Activity(Label = "LicensePlatesToDetailLineActivity", Theme = "@style/ActivityTheme")]
    public class LicensePlatesToDetailLineActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// This is read at construction, so ApplyLicensePlatesToDetailLinesActivity must store the
        /// selected line before starting this activity.
        /// </summary>
        readonly JobDetailLine _jobDetailLine = Database.Instance.CurrentlySelectedDetailLine;
        private ListView _searchList;
        private TextView _receiverValue;
        private TextView _productHeaderValue;
        private TextView _quantityValue;
        private TextView _cubeValue;
        private TextView _dimValue;
        private TextView _palletSpaceValue;
        private TextView _weightValue;
        private TextView _descriptionValue;
        private LicensePlateListAdapater _licensePlateListAdapater;

        /// <summary>
        /// This list is replaced by each LoadLPListAsync call.
        /// </summary>
        List<JobDetailLine.LicensePlate> _licensePlateList = new List<JobDetailLine.LicensePlate>();

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.licenseplate_consignment_list);

            InitialiseAbstract(savedInstanceState, QueryBarcode);

            _searchList = FindViewById<ListView>(Resource.Id.list);
            _searchList.ItemClick += OnListItemClick;
            _receiverValue = FindViewById<TextView>(Resource.Id.receiver_value);
            _productHeaderValue = FindViewById<TextView>(Resource.Id.product_header_value);
            _descriptionValue = FindViewById<TextView>(Resource.Id.description_value);
            _quantityValue = FindViewById<TextView>(Resource.Id.qty_value);
            _cubeValue = FindViewById<TextView>(Resource.Id.cube_value);
            _dimValue = FindViewById<TextView>(Resource.Id.dim_value);
            _palletSpaceValue = FindViewById<TextView>(Resource.Id.pallet_space_value);
            _weightValue = FindViewById<TextView>(Resource.Id.weight_value);

            HelperFunctions.SetDetailLineFields(_descriptionValue, _jobDetailLine, _receiverValue, _productHeaderValue, _quantityValue, _cubeValue, _dimValue, _palletSpaceValue, _weightValue);

            // OnCreate returns to Android at this await. _licensePlateListAdapater, which
            // AddLPAsync and LPIsValid dereference, is first assigned inside this load, and the
            // scanner is enabled only after it completes.
            await LoadLPListAsync();
            EnableScanner();
        }

        public async Task LoadLPListAsync()
        {
            var rest = new RestServiceFunctions();
            // Plates are keyed by PickedFromDetailLineID when it has a value and by LineId
            // otherwise. For example, with PickedFromDetailLineID null and LineId 42, the request
            // uses 42.
            _licensePlateList = await rest.RequestLicensePlates(_jobDetailLine.PickedFromDetailLineID ?? _jobDetailLine.LineId, _jobDetailLine.AddedFromSplitID, RestServiceFunctions.GeneratePUDMessageBody(-1, -1, -1));
            _licensePlateListAdapater = new LicensePlateListAdapater(this, _licensePlateList);
            _searchList.Adapter = _licensePlateListAdapater;

            // The count is stored on the shared detail line object, so later screens that use it
            // see the number of plates currently listed.
            _jobDetailLine.TotalLPCountForConsignment = _licensePlateListAdapater.Count;
            // LPMaxReached comes from the adapter: the quantity text turns dark green when it is
            // true and red otherwise.
            if (_licensePlateListAdapater.LPMaxReached)
                _quantityValue.SetTextColor(Android.Graphics.Color.DarkGreen);
            else
                _quantityValue.SetTextColor(Android.Graphics.Color.Red);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The reload is not awaited, so OnActivityResult returns before the new list arrives.
            // Any Ok result reloads, whatever the request code.
            if (resultCode == Result.Ok)
                LoadLPListAsync();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();

            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DestoryAbstract();
            _searchList.Adapter?.Dispose();
        }

        async void QueryBarcode()
        {
            var barcode = _barcodeEntry.Text;
            try
            {
                HideSoftInput();
                DisableScanner();
                ShowSearchingDialog();

                // AddLPAsync catches its own exceptions, so this catch only sees failures from the
                // setup calls above; both finally blocks re-enable the scanner and dismiss the
                // dialog.
                await AddLPAsync(barcode);
            }
            catch (Exception ex)
            {
                PlaySound.PlayNotification(this, Resource.Raw.error, false);
                HelperFunctions.HandleQueryException(ex, "LicensePlatesToDetailLineActivity - QueryBarcode - barcode: " + barcode, OkDialogButtonClick, this);
            }
            finally
            {
                EnableScanner();
                DismissSearchDialog();
            }
        }

        async Task AddLPAsync(string barcode)
        {
            try
            {
                var rest = new RestServiceFunctions();
                // Once the listed plates reach the line quantity, further scans are ignored
                // without a message. For example, with Qty 3 and three plates listed, the fourth
                // scan returns here and the entry text is kept. The finally block still runs after
                // this and the other early returns.
                if (_licensePlateListAdapater.Count >= _jobDetailLine.Qty)
                    return;

                if (String.IsNullOrWhiteSpace(barcode))
                    return;

                if (!LPIsValid(barcode))
                    return;

                // A true result means the plate is already linked to another consignment, so it is
                // reported and not saved.
                bool alreadyExists = await rest.ValidateLicensePlate(barcode);
                if (alreadyExists)
                {
                    HelperFunctions.DisplayAlertDialog(this, "Apply License Plate", "LPN: " + barcode + " is already used and linked to another consignment", true, "OK",
                      (a, d) => { },
                      false, "",
                      (a, d) => { },
                      false);
                    return;
                }

                // A new plate is saved with an empty pallet number and no readings; those are set
                // later in LicensePlateActivity.
                bool received = await rest.SaveLicensePlateAndProductReadings(_jobDetailLine.ConsignmentID, _jobDetailLine.ConsignmentNo, _jobDetailLine.LineId, barcode, "", _jobDetailLine.AddedFromSplitID, new List<DTOProductReading>());
                if (received)
                    await LoadLPListAsync();

                // The entry is cleared after a save attempt whether or not the server accepted it,
                // but not after the early returns above.
                _barcodeEntry.Text = "";
            }
            catch (Exception ex)
            {
                PlaySound.PlayNotification(this, Resource.Raw.error, false);
                HelperFunctions.HandleQueryException(ex, "LicensePlatesToDetailLineActivity - AddLP - barcode: " + barcode, OkDialogButtonClick, this);
            }
            finally
            {
                EnableScanner();
                DismissSearchDialog();
            }
        }

        /// <summary>
        /// Shows one dialog for the first rule that fails and returns false. The rules are checked
        /// in order: the value must not be empty; unless the login allows custom LPN barcodes, it
        /// must have a valid LPN prefix or be an SSCC barcode; and it must not already be in the
        /// current list.
        /// </summary>
        bool LPIsValid(string LPN)
        {
            bool valid = true;
            if (string.IsNullOrEmpty(LPN))
            {
                HelperFunctions.DisplayAlertDialog(this, "Apply License Plate", "License plate number cannot be empty", true, "OK",
                    (a, d) => { },
                    false, "",
                    (a, d) => { },
                    false);
                valid = false;
            }
            else if (Database.Instance.LoginResponse.AllowCustomLpnBarcodes == false && HelperFunctions.IsValidLPNPrefix(LPN) == false && HelperFunctions.IsSSCCBarcode(LPN) == false)
            {
                HelperFunctions.DisplayAlertDialog(this, "Apply License Plate", "Scanned license plate " + LPN + " is not recognised as a valid barcode", true, "OK",
                    (a, d) => { },
                    false, "",
                    (a, d) => { },
                    false);
                valid = false;
            }
            else if (_licensePlateListAdapater.LicensePlateExist())
            {
                // The duplicate scan runs only when LicensePlateExist returns true; it uses an
                // exact string comparison and stops at the first match.
                foreach (JobDetailLine.LicensePlate licensePlate in _licensePlateListAdapater.GetList())
                    if (licensePlate.Barcode == LPN)
                    {
                        HelperFunctions.DisplayAlertDialog(this, "Apply License Plate", "Scanned license plate: " + LPN + " is already in the list", true, "OK",
                            (a, d) => { },
                            false, "",
                            (a, d) => { },
                            false);
                        valid = false;
                        break;
                    }
            }

            return valid;
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                JobDetailLine.LicensePlate licensePlate = ((LicensePlateListAdapater)_searchList.Adapter)[e.Position];
                // The selection must be stored before the activity starts, because
                // LicensePlateActivity reads it in its field initializers.
                Database.Instance.CurrentlySelectedLicensePlate = licensePlate;

                Intent intent = new Intent(this, typeof(LicensePlateActivity))
                    .SetFlags(ActivityFlags.ClearTask);
                // Started for a result so that Ok from LicensePlateActivity, after a save, a Back
                // press or a plate deletion, reloads this list through OnActivityResult.
                StartActivityForResult(intent, 0);
            }
            catch (Exception ex)
            {
                PlaySound.PlayNotification(this, Resource.Raw.error, false);
                HelperFunctions.HandleGeneralException(ex, "LicensePlatesToDetailLineActivity - OnListItemClick", OkDialogButtonClick, this);
            }
            finally
            {
                EnableScanner();
                DismissSearchDialog();
            }
        }
    }
}
