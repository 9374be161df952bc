/*
 * Collects temperature readings, each a from and a to value, for one barcoded package identified
 * by IDs passed in the launching Intent. Each added reading goes both into the on-screen list and
 * into Database.Instance.StoredTemperatures. Readings already in that store for the same package
 * are reloaded when the screen opens. When SaveOnDone is set, Done flushes the stored readings for
 * this consignment, package and TakenAt value; otherwise they are left in the store.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    [Activity(Label = "RecordTemperature", Theme = "@style/ActivityTheme")]
    public class RecordTemperatureActivity : Activity
    {
        EditText _fromTempText;
        EditText _toTempText;
        ListView _tempList;
        Button _addButton;
        Button _doneButton;
        InputMethodManager _inputMethodManager;

        /// <summary>
        /// Readings shown on screen; the list adapter is rebuilt from it after each change.
        /// </summary>
        private readonly List<DTOProductReading> _temps = new List<DTOProductReading>();

        private int _consignmentID;
        private int _consignmentDetailID;
        private int _barcodedPackageID;
        private bool _saveOnDone;
        /// <summary>
        /// Stays -1 when the caller passes no TakenAt extra; the IDs default to 0 and SaveOnDone to
        /// false.
        /// </summary>
        private int _takenAt = -1;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.RecordTemperatureLayout);
            CreateControlObjects();

            _inputMethodManager = (InputMethodManager) GetSystemService(Context.InputMethodService);

            _consignmentID = Intent.GetIntExtra("ConsignmentID", 0);
            _consignmentDetailID = Intent.GetIntExtra("ConsignmentDetailID", 0);
            _barcodedPackageID = Intent.GetIntExtra("BarcodedPackageID", 0);
            _saveOnDone = Intent.GetBooleanExtra("SaveOnDone", false);
            _takenAt = Intent.GetIntExtra("TakenAt", -1);

            // Runs after CreateControlObjects because it assigns the list adapter.
            LoadUnFlushedTemps();

        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        private void CreateControlObjects()
        {
            _fromTempText = FindViewById<EditText>(Resource.Id.fromTempEditText);
            _fromTempText.TextChanged += FromEditTextOnChanged;

            _toTempText = FindViewById<EditText>(Resource.Id.toTempEditText);
            _toTempText.TextChanged += ToEditTextOnChanged;

            _tempList = FindViewById<ListView>(Resource.Id.tempList);
            _tempList.FastScrollEnabled = true;
            _addButton = FindViewById<Button>(Resource.Id.addTemp);
            _addButton.Click += OnAddButtonClick;

            _doneButton = FindViewById<Button>(Resource.Id.temperatureDoneButton);
            _doneButton.Click += OnDoneButtonClick;
        }

        /// <summary>
        /// Validation and storage happen before the fields are blanked, so when anything throws the
        /// entered text remains; OnDoneButtonClick relies on that to detect failure.
        /// </summary>
        private void CaptureTemps()
        {
            try
            {
                _inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);

                // Returns both values as a tuple; any exception raised here is reported through
                // HandleException and no reading is added.
                var(fromTemp, toTemp) = HelperFunctions.ValidateTemperatureInput(_fromTempText, _toTempText);

                var temp = new DTOProductReading()
                {
                    ConsignmentID = _consignmentID,
                    BarcodedPackageID = _barcodedPackageID,
                    ConsignmentDetailID = _consignmentDetailID,
                    FromTempValue = fromTemp,
                    ToTempValue = toTemp,
                    TakenAt = _takenAt
                };

                _temps.Add(temp);

                // Also kept in the shared store, so the reading outlives this screen until it is
                // flushed.
                Database.Instance.StoredTemperatures.Add(temp);
                _tempList.Adapter = new TemperatureListAdapter(this, _temps);

                _fromTempText.Text = "";
                _toTempText.Text = "";
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        private void OnAddButtonClick(object sender, EventArgs e)
        {
            try
            {
                CaptureTemps();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Add is enabled only when the edited field is non-blank and the other field is neither
        /// blank nor a lone ".": from 5 with to -2 enables it, from 5 with to "." disables it.
        /// </summary>
        private void FromEditTextOnChanged(object sender, TextChangedEventArgs e)
        {
            _addButton.Enabled = !string.IsNullOrWhiteSpace(e.Text.ToString()) &&
                                 !string.IsNullOrWhiteSpace(_toTempText.Text) &&
                                 _toTempText.Text != ".";
        }

        /// <summary>
        /// Same rule as the from field, with the roles swapped.
        /// </summary>
        private void ToEditTextOnChanged(object sender, TextChangedEventArgs e)
        {
            _addButton.Enabled = !string.IsNullOrWhiteSpace(e.Text.ToString()) &&
                                 !string.IsNullOrWhiteSpace(_fromTempText.Text) &&
                                 _fromTempText.Text != ".";
        }

        /// <summary>
        /// Marks the result Canceled, plays the failure sound and reports the exception through
        /// HelperFunctions.HandleQueryException with a click handler that does nothing.
        /// </summary>
        private void HandleException(Exception ex)
        {
            SetResult(Result.Canceled);

            PlaySound.PlayNotification(this, Resource.Raw.scannerfailure);

            void ClickHandler(object obj, DialogClickEventArgs eventArgs)
            {
                return;
            }

            HelperFunctions.HandleQueryException(ex, nameof(RecordTemperatureActivity), ClickHandler, this);
        }

        /// <summary>
        /// Copies each stored reading whose BarcodedPackageID matches this package into the screen
        /// list; the copies carry the consignment and package IDs and both temperatures, but not
        /// ConsignmentDetailID or TakenAt. The adapter is rebuilt after each match.
        /// </summary>
        public void LoadUnFlushedTemps()
        {
            for (var i = 0; i < Database.Instance.StoredTemperatures.Count; i++)
            {
                if (Database.Instance.StoredTemperatures[i].BarcodedPackageID == _barcodedPackageID)
                {
                    var temp = new DTOProductReading()
                    {
                        ConsignmentID = _consignmentID,
                        BarcodedPackageID = _barcodedPackageID,
                        FromTempValue = Database.Instance.StoredTemperatures[i].FromTempValue,
                        ToTempValue = Database.Instance.StoredTemperatures[i].ToTempValue
                    };

                    _temps.Add(temp);

                    _tempList.Adapter = new TemperatureListAdapter(this, _temps);
                }
            }
        }

        /// <summary>
        /// Dialog click handler that blanks the to field; ClearFromTemp below does the same for the
        /// from field.
        /// </summary>
        internal void ClearToTemp(object sender, DialogClickEventArgs args)
        {
            _toTempText.Text = "";
        }

        internal void ClearFromTemp(object sender, DialogClickEventArgs args)
        {
            _fromTempText.Text = "";
        }

        private void OnDoneButtonClick(object sender, EventArgs e)
        {
            // Text still in the fields is captured as a reading, so pressing Done without Add does
            // not lose it. On failure the text remains and the screen stays open.
            if (!string.IsNullOrWhiteSpace(_fromTempText.Text) || !string.IsNullOrWhiteSpace(_toTempText.Text))
            {
                CaptureTemps();
                if (!string.IsNullOrWhiteSpace(_fromTempText.Text) || !string.IsNullOrWhiteSpace(_toTempText.Text))
                {
                    return;
                }
            }

            // Without SaveOnDone the readings are left in Database.Instance.StoredTemperatures.
            if (_saveOnDone)
            {
                Database.Instance.FlushStoredTemperatures(_consignmentID, _barcodedPackageID, _takenAt);
            }

            // Reached only after any text left in the fields was captured successfully.
            SetResult(Result.Ok);
            OverridePendingTransition(Resource.Animation.activity_next_in, Resource.Animation.activity_next_out);
            Finish();
        }
    }

}
