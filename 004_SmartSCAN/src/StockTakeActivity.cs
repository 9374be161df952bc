/*
 * Lets a user confirm what is physically seen for one stock record (license plate) during a
 * stocktake job, then sends that observation to the stocktake service. The stock and its prior
 * observation are read from the Database singleton in OnCreate, and the form is filled from the
 * stock record. Any field whose observed value differs from the original is overlaid on that form
 * in a warning colour. The serial and location fields arm the built-in scanner while focused, and
 * a scanned or typed value is checked with the server before it is accepted. Confirm validates the
 * form, converts the quantity to base units, and posts one update; on success it clears the shared
 * Database entries and closes the screen.
 */
using System;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Widget;

using Obdero.ErpShared;
using Android.Content;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using System.Threading.Tasks;
using SmartSCAN.Misc;
using Android.Views;
using Android.Views.InputMethods;
using SmartSCAN.UIClasses;
using Android.Util;
using Obdero.WebAPI.DTO;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes;
using ZXing.Mobile;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.UpdateObservableStock;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
    /// <summary>
    /// Soft input uses AdjustPan, so the window pans to keep the focused field visible rather than
    /// resizing the relative layout that the code rearranges with layout rules.
    /// </summary>
    [Activity(Label = "StockTakeActivity", WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/ActivityTheme")]
    public class StockTakeActivity : Activity
    {
        private TextView _responseText;
        private ImageView _responseImage;

        private TextView _licenseLabel;
        private TextView _license;
        private TextView _sscc;
        private TextView _productLabel;
        private TextView _productCode;
        private TextView _productDescription;
        private TextView _hUom;
        private TextView _reservedLabel;
        private TextView _reserved;
        private TextView _measuredLabel;
        private TextView _measured;
        private ImageView _quarantinedIcon;
        private View _separator1;

        private EditText _pickputUOM;
        private EditText _quantity;
        private EditText _serial;
        private EditText _batch;
        private TextView _dateRequirementLabel;
        private EditText _dateRequirement;
        private ImageButton _calenderButton;
        private EditText _location;
        private EditText _comments;

        private Button _confirm;

        /// <summary>
        /// Job id from the launching intent; it is 0 when the extra was not supplied.
        /// </summary>
        private int _stocktakeJobId;
        /// <summary>
        /// The earlier observation of this stock, holding Original* and Observed* pairs that decide
        /// which fields start in the warning colour.
        /// </summary>
        private DTObservableStock _observableStock;
        /// <summary>
        /// The stock record being counted; its values fill the form before any observed differences
        /// are applied.
        /// </summary>
        private Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand _selectedStock;
        /// <summary>
        /// The unit the quantity field is expressed in; it is used for display, validation and the
        /// base-quantity conversion on confirm.
        /// </summary>
        private UIProductUom _selectedProductUom;
        /// <summary>
        /// The storage bin id sent on confirm; it starts as the stock's bin and is replaced only by
        /// a successful location lookup or an observed bin.
        /// </summary>
        private int _selectedStorageBinId;
        /// <summary>
        /// Holds the last date set through SetDateReqValue so the calendar picker opens on it.
        /// </summary>
        private DateTime _dateReqValue;
        private ProductUomAdapter _adapter;

        /// <summary>
        /// Last serial and location text that was loaded or queried; the editor-action handlers
        /// skip a server query while the field still equals it, so unchanged text is not looked up
        /// twice.
        /// </summary>
        private string _lastSerialText;
        private string _lastLocationText;

        /// <summary>
        /// DI scope created in OnCreate and disposed in OnDestroy; the stocktake service is
        /// resolved from it.
        /// </summary>
        IServiceScope _scope;
        IStocktakeService _stocktakeService;

        /// <summary>
        /// At most one progress dialog is tracked here; DismissSeachDialog clears it.
        /// </summary>
        private ProgressDialog _searchingDialog;

        /// <summary>
        /// Callers use this to pass the job id under the same extra key that OnCreate reads.
        /// </summary>
        public static void PutIntentData(Intent intent, int stocktakeJobId)
        {
            intent.PutExtra("_stocktakeJobId", stocktakeJobId);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.StockTakeLayout);

            // A missing extra yields 0 rather than an error.
            _stocktakeJobId = Intent.GetIntExtra("_stocktakeJobId", 0);

            // The service lives as long as this activity because the scope is disposed only in
            // OnDestroy.
            _scope = Startup.CreateScope();
            _stocktakeService = _scope.ServiceProvider.GetRequiredService<IStocktakeService>();

            // Both objects must already be placed in the Database singleton by the screen that
            // started this one; the log line below dereferences the stock directly.
            _observableStock = Database.Instance.ObservableStock;
            _selectedStock = Database.Instance.SelectedStock;

            DebugLogWriter.Instance.WriteLog($"StockTakeActivity.OnCreate - License:{_selectedStock.LicensePlate.Number}, PCode:{_selectedStock.Product.Code}");

            // Setup failures are logged and reported, and the screen is then closed.
            try
            {
                CreateControlObjects();
                DisplaySelectedStock();
                HideResponseFields();
            }
            catch (Exception ex)
            {
                string category = $"StokeTakeActivity.OnCreate";
                new RestServiceFunctions().LogError(ex, category);
                var properties = HelperFunctions.AppCenterBasics(category);
                Crashes.TrackError(ex, properties);
                Finish();
            }
        }

        /// <summary>
        /// Releases the stock references, the adapter and every handler attached in
        /// CreateControlObjects, then disposes the view wrappers and finally the DI scope.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Only the local references are cleared here; the Database entries are cleared only
            // after a successful confirm.
            _selectedStock = null;
            _observableStock = null;

            if (_adapter != null)
            {
                _adapter.Dispose();
                _adapter = null;
            }

            // Each handler removed here mirrors one added in CreateControlObjects, so any new
            // handler there needs a matching removal here.
            _pickputUOM.Click -= OnPickPutUOMClick;
            _confirm.Touch -= OnConfirmButtonTouch;

            _serial.FocusChange -= OnSerialFocusChange;
            _serial.EditorAction -= OnSerialEditorAction;

            _location.FocusChange -= OnLocationFocusChange;
            _location.EditorAction -= OnLocationEditorAction;

            _calenderButton.Click -= OnCalenderButtonClick;

            _comments.FocusChange -= OnCommentsFocusChange;
            _dateRequirement.FocusChange -= OnDateRequirementFocusChange;

            _quantity.FocusChange -= OnQuantityFocusChange;

            // Each view wrapper is disposed and nulled only if it was found, so the chain
            // tolerates views that were never bound.
            if (_responseText != null)
            {
                _responseText.Dispose();
                _responseText = null;
            }
            if (_responseImage != null)
            {
                _responseImage.Dispose();
                _responseImage = null;
            }
            if (_licenseLabel != null)
            {
                _licenseLabel.Dispose();
                _licenseLabel = null;
            }
            if (_license != null)
            {
                _license.Dispose();
                _license = null;
            }
            if (_sscc != null)
            {
                _sscc.Dispose();
                _sscc = null;
            }
            if(_productLabel != null)
            {
                _productLabel.Dispose();
                _productLabel = null;
            }
            if (_productCode != null)
            {
                _productCode.Dispose();
                _productCode = null;
            }
            if (_productDescription != null)
            {
                _productDescription.Dispose();
                _productDescription = null;
            }
            if (_hUom != null)
            {
                _hUom.Dispose();
                _hUom = null;
            }
            if (_measuredLabel != null)
            {
                _measuredLabel.Dispose();
                _measuredLabel = null;
            }
            if (_measured != null)
            {
                _measured.Dispose();
                _measured = null;
            }
            if (_reservedLabel != null)
            {
                _reservedLabel.Dispose();
                _reservedLabel = null;
            }
            if (_reserved != null)
            {
                _reserved.Dispose();
                _reserved = null;
            }
            if (_pickputUOM != null)
            {
                _pickputUOM.Dispose();
                _pickputUOM = null;
            }
            if (_quantity != null)
            {
                _quantity.Dispose();
                _quantity = null;
            }
            if (_serial != null)
            {
                _serial.Dispose();
                _serial = null;
            }
            if (_batch != null)
            {
                _batch.Dispose();
                _batch = null;
            }
            if (_dateRequirementLabel != null)
            {
                _dateRequirementLabel.Dispose();
                _dateRequirementLabel = null;
            }
            if (_dateRequirement != null)
            {
                _dateRequirement.Dispose();
                _dateRequirement = null;
            }
            if (_calenderButton != null)
            {
                _calenderButton.Dispose();
                _calenderButton = null;
            }
            if (_location != null)
            {
                _location.Dispose();
                _location = null;
            }
            if (_comments != null)
            {
                _comments.Dispose();
                _comments = null;
            }
            if (_confirm != null)
            {
                _confirm.Dispose();
                _confirm = null;
            }

            // Disposing the scope last releases the stocktake service that was resolved from it.
            _scope.Dispose();
        }

        /// <summary>
        /// Registers for network changes and re-arms the scanner for whichever scan field kept
        /// focus, because OnPause turned the scanner off.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            NetworkStateReceiver.Instance.RegisterConnectionChange(new NetworkStateReceiver.DataConnectionChangedDelegate(DataConnectionChanged));

            // Only the serial and location fields use the scanner; with focus elsewhere it stays
            // off.
            if (_serial.HasFocus)
            {
                SerialHasFocus();
            }
            else if (_location.HasFocus)
            {
                LocationHasFocus();
            }
        }

        /// <summary>
        /// The network callback and the scanner are released while the screen is not in the
        /// foreground, matching the registration in OnResume.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            NetworkStateReceiver.Instance.UnregisterConnectionChange();

            DisableScanner();
        }

        /// <summary>
        /// Binds every view by id and attaches the input handlers; DisplaySelectedStock and
        /// HideResponseFields depend on these fields, so this must run first.
        /// </summary>
        private void CreateControlObjects()
        {
            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);

            _licenseLabel = FindViewById<TextView>(Resource.Id.licenseLabel);
            _license = FindViewById<TextView>(Resource.Id.license);
            _sscc = FindViewById<TextView>(Resource.Id.sscc);
            _productLabel = FindViewById<TextView>(Resource.Id.productLabel);
            _productCode = FindViewById<TextView>(Resource.Id.productCode);
            _productDescription = FindViewById<TextView>(Resource.Id.productDescription);
            _hUom = FindViewById<TextView>(Resource.Id.handlingUOMValue);
            _measuredLabel = FindViewById<TextView>(Resource.Id.measuredLabel);
            _measured = FindViewById<TextView>(Resource.Id.measuredUOMValue);
            _reservedLabel = FindViewById<TextView>(Resource.Id.reservedLabel);
            _reserved = FindViewById<TextView>(Resource.Id.reservedValue);
            _quarantinedIcon = FindViewById<ImageView>(Resource.Id.quarantinedIcon);
            _separator1 = FindViewById<View>(Resource.Id.reservedValue);

            _pickputUOM = FindViewById<EditText>(Resource.Id.pickputUOMValueEditText);
            _quantity = FindViewById<EditText>(Resource.Id.quantityValue);
            _serial = FindViewById<EditText>(Resource.Id.serialValue);
            _batch = FindViewById<EditText>(Resource.Id.batchValue);
            _dateRequirementLabel = FindViewById<TextView>(Resource.Id.dateRequirementLabel);
            _dateRequirement = FindViewById<EditText>(Resource.Id.dateRequirementValue);
            _calenderButton = FindViewById<ImageButton>(Resource.Id.calendarButton);
            _location = FindViewById<EditText>(Resource.Id.locationValue);
            _comments = FindViewById<EditText>(Resource.Id.commentsValue);

            _confirm = FindViewById<Button>(Resource.Id.confirmButton);
            // Confirm uses the raw Touch event instead of Click, so pressing and releasing are
            // handled separately in OnConfirmButtonTouch.
            _pickputUOM.Click += OnPickPutUOMClick;
            _confirm.Touch += OnConfirmButtonTouch;

            _serial.FocusChange += OnSerialFocusChange;
            _serial.EditorAction += OnSerialEditorAction;

            _location.FocusChange += OnLocationFocusChange;
            _location.EditorAction += OnLocationEditorAction;

            _calenderButton.Click += OnCalenderButtonClick;

            _comments.FocusChange += OnCommentsFocusChange;
            _dateRequirement.FocusChange += OnDateRequirementFocusChange;

            _quantity.FocusChange += OnQuantityFocusChange;
        }

        /// <summary>
        /// When leaving the quantity field for stock with a measure unit, a parsable value is
        /// rewritten with four decimals, e.g. "2.5" becomes "2.5000"; unparsable text is left as
        /// typed.
        /// </summary>
        private void OnQuantityFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                if (_selectedStock.MeasureUom != null)
                {
                    decimal quantity = 0;
                    if (decimal.TryParse(_quantity.Text.Trim(), out quantity))
                    {
                        // Four decimals match how DisplayObservedDiscrepencies shows measured
                        // quantities.
                        _quantity.Text = quantity.ToString("F4");
                    }
                }
            }
        }

        /// <summary>
        /// On leaving the date field, non-blank text that DateTime.TryParse rejects triggers a
        /// message and is replaced by the stock record's own date in dd/MM/yy form.
        /// </summary>
        void OnDateRequirementFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                if (!string.IsNullOrWhiteSpace(_dateRequirement.Text.Trim()))
                {
                    bool valid = DateTime.TryParse(_dateRequirement.Text.Trim(), out DateTime date);
                    if (!valid)
                    {
                        HelperFunctions.ShowInfoDialog(this, "Invalid Date", "The date value entered is not a valid date");
                        // The reset uses the stock's date, not an observed date, and a null date
                        // gives no text.
                        _dateRequirement.Text = _selectedStock.DateRequirement?.ToString("dd/MM/yy");
                    }
                }
            }
        }

        /// <summary>
        /// Moving the cursor to the start on blur means a long comment shows its beginning when the
        /// field is not being edited.
        /// </summary>
        void OnCommentsFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                _comments.SetSelection(0);
            }
        }

        /// <summary>
        /// The picker starts at the last value set through SetDateReqValue, and its callback writes
        /// the chosen date back through the same method.
        /// </summary>
        void OnCalenderButtonClick(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(_dateReqValue, time => { SetDateReqValue(time); });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Single place where the stored date and the field text are kept in step, always using the
        /// dd/MM/yy format that confirm tries first when parsing.
        /// </summary>
        void SetDateReqValue(DateTime dateReqValue)
        {
            _dateReqValue = dateReqValue; 
            _dateRequirement.Text = dateReqValue.ToString("dd/MM/yy");
        }

        /// <summary>
        /// Fills the form from the stock record and then overlays observed differences. The order
        /// matters: the adapter must exist before the unit is resolved, and SetupDateRequirements
        /// must run before DisplayObservedDiscrepencies so an observed date can replace the stock's
        /// date.
        /// </summary>
        private void DisplaySelectedStock()
        {
            // License
            _license.Text = _selectedStock.LicensePlate.Number;
            _productCode.Text = string.Format("({0})", _selectedStock.Product.Code);
            _productDescription.Text = _selectedStock.Product.Description;

            // Without an SSCC its label and value are hidden, and the product label is re-anchored
            // below the license label so no gap is left.
            if (string.IsNullOrWhiteSpace(_selectedStock.Sscc))
            {
                _sscc.Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.ssccLabel).Visibility = ViewStates.Gone;

                // These layout params are changed in place; the rule takes effect on the next
                // layout pass.
                RelativeLayout.LayoutParams layoutParameters = (RelativeLayout.LayoutParams)_productLabel.LayoutParameters;
                layoutParameters.AddRule(LayoutRules.Below, _licenseLabel.Id);
            }
            else
            {
                _sscc.Text = _selectedStock.Sscc;
            }

            _hUom.Text = _selectedStock.HandlingProductUom.Name;
            _reserved.Text = HelperFunctions.GetAllocatedQuantitySummary(_selectedStock);

            // Without a measure unit its row is hidden and the separator is re-anchored under the
            // handling unit value.
            if (_selectedStock.MeasureUom == null)
            {
                _measured.Visibility = ViewStates.Gone;
                _measuredLabel.Visibility = ViewStates.Gone;

                // The same in-place layout-rule change as for the SSCC row, here closing the gap
                // left by the hidden measure row.
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)_separator1.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _hUom.Id);
            }
            else
            {
                _measured.Text = _selectedStock.MeasureUom.Name;
            }

            // Product UOM Data
            CreateUOMDataAdapter();
            // An observed unit id takes precedence over the stock's pick/put unit; e.g. with no
            // observed id the stock's own unit id is looked up instead.
            _selectedProductUom = _adapter.UomById(_observableStock.ObservedPickPutProductUomId ?? _selectedStock.PickPutProductUom.Id);
            _pickputUOM.Text = _selectedProductUom.Name;

            // Stock Details
            _serial.Text = _lastSerialText = _selectedStock.Serial;
            // Serial and location also seed the last-queried text so they are not sent to the
            // server just because focus leaves them.
            _batch.Text = _selectedStock.Batch;

            _location.Text = _lastLocationText = _selectedStock.StorageBin.FullName;
            _selectedStorageBinId = _selectedStock.StorageBin.Id;

            // Sets the date label and value, or hides the date row and pulls the location field up
            // under batch.
            SetupDateRequirements();

            // Runs after the stock values are in place so observed values overwrite them and are
            // coloured as warnings.
            DisplayObservedDiscrepencies();

            HelperFunctions.UpdateQuarantinedIcon(_quarantinedIcon, _selectedStock.LicensePlate.Quarantined, _selectedStock.StorageBin.Quarantined);
        }

        /// <summary>
        /// For each field, an observed value that differs from the original replaces the displayed
        /// value and is shown in the warning colour. The date and location only count when an
        /// observed value exists, while unit, batch and serial compare directly, so an observed
        /// null against an original value also counts as a difference.
        /// </summary>
        void DisplayObservedDiscrepencies()
        {
            // check observed datereq
            if (_observableStock.ObservedDateRequirement != null)
            {
                // A nullable comparison, so the date is marked only when an observed date is
                // present and differs from the original.
                if (_observableStock.OriginalDateRequirement != _observableStock.ObservedDateRequirement)
                {
                    SetDateReqValue(_observableStock.ObservedDateRequirement.Value);
                    HelperFunctions.SetTextColor(_dateRequirement, Resource.Color.colorWarning);
                }
            }

            // check observed uom
            if (_observableStock.OriginalPickPutProductUomId != _observableStock.ObservedPickPutProductUomId)
            {
                // The name comes from _selectedProductUom, which DisplaySelectedStock already
                // resolved from the observed unit id.
                _pickputUOM.Text = _selectedProductUom.Name;
                HelperFunctions.SetTextColor(_pickputUOM, Resource.Color.colorWarning);
            }

            // check observed location
            if (_observableStock.ObservedStorageBinId != null)
            {
                // The observed bin replaces both the shown name and the id that confirm will send,
                // and the last-queried text is set so it is not looked up again.
                if (_observableStock.OriginalStorageBinId != _observableStock.ObservedStorageBinId)
                {
                    _location.Text = _lastLocationText = _observableStock.ObservedStorageBinFullName;
                    _selectedStorageBinId = _observableStock.ObservedStorageBinId.Value;
                    HelperFunctions.SetTextColor(_location, Resource.Color.colorWarning);
                }
            }

            // Batch has no observed-value presence check, so an observed null against an original
            // batch also replaces the text.
            if (_observableStock.OriginalBatch != _observableStock.ObservedBatch)
            {
                _batch.Text = _observableStock.ObservedBatch;
                HelperFunctions.SetTextColor(_batch, Resource.Color.colorWarning);
            }

            // check observed serial
            if (_observableStock.OriginalSerial != _observableStock.ObservedSerial)
            {
                _serial.Text = _lastSerialText = _observableStock.ObservedSerial;
                HelperFunctions.SetTextColor(_serial, Resource.Color.colorWarning);
            }

            if (!string.IsNullOrWhiteSpace(_observableStock.Comments))
            {
                _comments.Text = _observableStock.Comments;
            }

            // check observed quantity
            if (_selectedStock.MeasureUom != null)
            {
                // With a measure unit the observed base quantity is divided by the unit's base
                // factor, e.g. 1500 over 1000 shows 1.5000.
                decimal measuredQty = ((decimal)_observableStock.ObservedBaseQuantity / _selectedStock.MeasureUom.BaseFactor);
                _quantity.Text = measuredQty.ToString("F4");
            }
            else
            {
                // Without a measure unit a base quantity that is not a whole number of the chosen
                // unit keeps its fraction to four places, e.g. 25 base over a conversion of 12
                // shows 2.0833, and a whole number shows no decimals.
                decimal obsQty = (decimal)_observableStock.ObservedBaseQuantity / _selectedProductUom.BaseConversion;
                _quantity.Text = obsQty.ToString("0.####");
            }

            // The quantity text is always derived from the observed base quantity, but it is
            // coloured only when that quantity differs from the original.
            if (_observableStock.OriginalBaseQuantity != _observableStock.ObservedBaseQuantity)
            {
                HelperFunctions.SetTextColor(_quantity, Resource.Color.colorWarning);
            }
        }

        /// <summary>
        /// A blank short name for the date requirement type means the stock has no date rule, so
        /// the label, value and calendar button are all hidden.
        /// </summary>
        private void SetupDateRequirements()
        {
            // The label shows the type's short name, and the value is filled only when the stock
            // carries a date.
            string name = _selectedStock.DateRequirementType.ShortName();
            if (!string.IsNullOrWhiteSpace(name))
            {
                _dateRequirementLabel.Text = name;

                if (_selectedStock.DateRequirement != null)
                {
                    SetDateReqValue(_selectedStock.DateRequirement.Value);
                }
            }
            else
            {
                // Hide all the Date Requirement UI Fields
                _dateRequirementLabel.Visibility = ViewStates.Gone;
                _dateRequirement.Visibility = ViewStates.Gone;
                _calenderButton.Visibility = ViewStates.Gone;

                // Put the location field below the Batch field
                RelativeLayout.LayoutParams layoutParameters = (RelativeLayout.LayoutParams)_location.LayoutParameters;
                // With the date row gone, the location field is anchored below batch so the form
                // stays contiguous.
                layoutParameters.AddRule(LayoutRules.Below, _batch.Id);
            }
        }

        /// <summary>
        /// Builds the unit list for the pick/put dialog: the stock's current pick/put unit first,
        /// followed by the alternatives held in the Database singleton.
        /// </summary>
        private void CreateUOMDataAdapter()
        {
            _adapter = new ProductUomAdapter(this);

            // A copy of the stock's unit is made so that it can sit in the adapter alongside the
            // other UIProductUom entries.
            UIProductUom pickPutUom = new UIProductUom()
            {
                Id = _selectedStock.PickPutProductUom.Id,
                Name = _selectedStock.PickPutProductUom.Name,
                BaseConversion = _selectedStock.PickPutProductUom.BaseConversion,
            };
            _selectedProductUom = pickPutUom;
            _adapter.AddUom(pickPutUom);

            // PossibleProductUoms must be populated before this screen opens; it is cleared only
            // after a successful confirm.
            foreach(UIProductUom puom in Database.Instance.PossibleProductUoms)
            {
                _adapter.AddUom(puom);
            }
        }

        /// <summary>
        /// Network state changes only raise a toast; they do not block or retry any request.
        /// </summary>
        public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
        {
            Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
        }

        #region Confirm Button
        /// <summary>
        /// Down shows the pressed state and Up opens the confirmation dialog; other motion actions
        /// are ignored.
        /// </summary>
        private void OnConfirmButtonTouch(object sender, View.TouchEventArgs e)
        {
            // Setting Pressed by hand gives visual feedback, because the touch handler takes over
            // from the default click handling.
            if (e.Event.Action == MotionEventActions.Down)
            {
                _confirm.Pressed = true;
            }

            // The confirmation dialog opens on release rather than on press.
            if (e.Event.Action == MotionEventActions.Up)
            {
                ConfirmClick();
            }
        }

        /// <summary>
        /// Asks for confirmation first; nothing is validated or sent until the positive button is
        /// chosen.
        /// </summary>
        private void ConfirmClick()
        {
            IdleLogoutMonitor.Instance.ResetAlarm();

            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetTitle("Confirm Stock Take");
            dialogBuilder.SetMessage("Are you sure you want to confirm these stock details?");

            // The positive handler is async void, so exceptions that escape it are not observed by
            // any caller, which is why ConfirmStockDetailsAsync catches its own.
            dialogBuilder.SetPositiveButton("Confirm", ConfirmStockTakeDialogButtonClickAsync);
            dialogBuilder.SetNegativeButton("No", HelperFunctions.DoNothingDialogButtonClick);

            Dialog confirmDialog = dialogBuilder.Create();
            confirmDialog.Show();
        }

        /// <summary>
        /// Validation runs only after the user confirms; each failing check shows its own dialog.
        /// </summary>
        private async void ConfirmStockTakeDialogButtonClickAsync(object sender, DialogClickEventArgs args)
        {
            IdleLogoutMonitor.Instance.ResetAlarm();

            // Submission happens only if every check passed.
            bool isValid = ValidateStockDetails();
            if (isValid)
            {
                await ConfirmStockDetailsAsync();
            }
        }

        /// <summary>
        /// Runs every check rather than stopping at the first failure, so several error dialogs can
        /// be shown at once.
        /// </summary>
        private bool ValidateStockDetails()
        {
            bool isValid = true;

            decimal observedQuantity = 0;
            // Text that cannot be parsed counts as 0, which then fails the reserved check whenever
            // any stock is reserved.
            decimal.TryParse(_quantity.Text, out observedQuantity);

            // validate stock quantity cannot be less than the reserved quantity
            decimal reservedBaseQuantity = (decimal)((decimal)_selectedStock.AllocatedQuantity / (decimal)_selectedProductUom.BaseConversion);
            // Reserved quantity is converted into the chosen unit, e.g. 24 allocated over a
            // conversion of 12 gives 2, so an observed 1.5 is rejected.
            if (observedQuantity < reservedBaseQuantity)
            {
                HelperFunctions.ShowInfoDialog(this, "Validation Error", $"Observed Quantity {observedQuantity} cannot be less than Reserved quantity {reservedBaseQuantity}");
                isValid = false;
            }

            // validate handling unit cannot be greater than 1
            if (_selectedStock.MeasureUom == null && _selectedStock.HandlingProductUom.Id == _selectedProductUom.Id && observedQuantity > decimal.One)
            {
                // Applies only without a measure unit and when the chosen unit is the handling
                // unit, e.g. 2 pallets when the handling unit is a pallet is rejected.
                HelperFunctions.ShowInfoDialog(this, "Validation Error", $"Observed Quantity {observedQuantity} cannot be greater than 1 when the Pick/Put unit is the same as the Handling Unit");
                isValid = false;
            }

            // check that storagebin has been observed
            if (_selectedStorageBinId <= 0)
            {
                // An id of 0 or less means no bin has been set, either from the stock or from a
                // location lookup.
                HelperFunctions.ShowInfoDialog(this, "Validation Error", $"Stock must be observed in a location. Please tap on the location field then scan the stock's location");
                isValid = false;
            }

            // False when any of the three checks above failed.
            return isValid;
        }

        /// <summary>
        /// Re-checks a changed location, builds one observation from the form and sends it. Success
        /// plays a beep, clears the shared Database entries, refreshes the job's remaining count
        /// and closes the screen. Failure shows the server errors and keeps the screen open.
        /// </summary>
        private async Task ConfirmStockDetailsAsync()
        {
            DebugLogWriter.Instance.WriteLog("StockTakeActivity.ConfirmStockDetails");

            // Response fields are cleared and the scanner is stopped so that no scan is processed
            // while the update is in flight.
            ShowSearchingDialog("Confirming Stock Details ... ");
            HideResponseFields();
            DisableScanner();

            try
            {
                // do a query for the possible new location if it has changed
                if (!_lastLocationText.Equals(_location.Text, StringComparison.OrdinalIgnoreCase))
                {
                    // The lookup shows its own dialog, and a failed one leaves the previous bin, so
                    // nothing is sent then and the same text is looked up again on the next confirm.
                    DismissSeachDialog();
                    if (!await QueryLocationBarcodeAsync(_location.Text))
                    {
                        _lastLocationText = "";
                        return;
                    }
                    ShowSearchingDialog("Confirming Stock Details ... ");
                }

                // Get decimal value if there is one
                decimal quantity;
                // TryParse leaves 0 when the text is not a number.
                decimal.TryParse(_quantity.Text, out quantity);

                // Validate DateRequirement DateTime
                DateTime? dateRequirement = DateTime.TryParseExact(_dateRequirement.Text, "dd/MM/yy", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime outDateRequirement)
                    || DateTime.TryParse(_dateRequirement.Text, out outDateRequirement)
                    ? (DateTime?)outDateRequirement
                    : null;

                // Workout multiplier from base
                var uomConversion = _selectedStock.MeasureUom?.BaseFactor ?? _selectedProductUom.BaseConversion;

                // Build list of stock changes
                var result = await _stocktakeService.UpdateObservableStockAsync(_stocktakeJobId, new DTUpdateStocktakeObservableStockRequest
                {
                    ObservationsToUpdate = new[]
                    {
                        new DTObservableStockToUpdate
                        {
                            // BaseQuantity multiplies by the measure factor or the unit conversion
                            // and rounds, so 2.0833 × 12 = 24.9996 becomes 25; DateRequirement is
                            // the dd/MM/yy parse, else the general parse, else null.
                            LicensePlateId = _observableStock.LicensePlateId,
                            BaseQuantity = (int)Math.Round(quantity * uomConversion),
                            StorageBinId = _selectedStorageBinId,
                            PickPutProductUomId = _selectedProductUom.Id,
                            Batch = _batch.Text.Trim(),
                            Serial = _serial.Text.Trim(),
                            DateRequirement = dateRequirement,
                            Comments = _comments.Text.Trim(),
                        }
                    }
                });

                // HasSucceeded decides between closing the screen and showing the returned errors.
                if (result.HasSucceeded)
                {
                    PlaySound.PlayNotification(this, Resource.Raw.Beep3, false);

                    // Clearing these marks the stock as done, so the next screen must set new
                    // values before opening this activity again.
                    Database.Instance.ObservableStock = null;
                    Database.Instance.SelectedStock = null;
                    Database.Instance.PossibleProductUoms = null;

                    // Update the stocktake job qty remaining field
                    if (Database.Instance.CurrentStockTakeJob != null)
                    {
                        // The job summary is refreshed only when a current job is held.
                        HelperFunctions.UpdateStocktakeJobLocationsRemaining(Database.Instance.CurrentStockTakeJob);
                    }

                    // Finish runs before the trailing dismiss below; the dialog is still dismissed
                    // because this method keeps executing.
                    Finish();
                    OverridePendingTransition(Resource.Animation.fadein, Resource.Animation.fadeout);
                }
                else
                {
                    // The errors are shown below a fixed first line, e.g. "Failed to observe
                    // stock." followed by each server message on its own line.
                    var message = string.Join(System.Environment.NewLine, result.Errors.Prepend("Failed to observe stock."));
                    ShowErrorResponse(message);
                    DebugLogWriter.Instance.WriteLog($"StockTakeActivity.ConfirmStockDetails Err: {message}");
                }

                // Runs for both outcomes, but not on the early return after a failed location
                // lookup, whose own dialog was already dismissed.
                DismissSeachDialog();
            }
            catch(Exception ex)
            {
                // A thrown exception from the lookup or the update lands here, so the progress
                // dialog never stays up.
                HandleConfirmStockDetailsException(ex);
            }
        }

        /// <summary>
        /// Plays the error sound, removes the progress dialog, turns the scanner back on and hands
        /// the exception to the shared handler.
        /// </summary>
        private void HandleConfirmStockDetailsException(Exception ex)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Beep2, false);

            string category = $"StockTakeActivity.ConfirmStockDetails";

            DismissSeachDialog();
            EnableScanner();

            HelperFunctions.HandleQueryException(ex, category, null, this);
        }
        #endregion

        #region Dialogs
        /// <summary>
        /// Shows the adapter's units as a list, hiding the keyboard first so that it does not cover
        /// the dialog.
        /// </summary>
        private void OnPickPutUOMClick(object sender, EventArgs e)
        {
            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetTitle("UOM Types");
            // Tapping an entry closes the dialog and passes its index to OnUOMDialogButtonClicked.
            dialogBuilder.SetAdapter(_adapter, OnUOMDialogButtonClicked);

            HelperFunctions.HideSoftInput(this);

            Dialog dialog = dialogBuilder.Create();
            dialog.Show();
        }

        /// <summary>
        /// The chosen unit is written into the stock record and becomes the unit used to convert
        /// and validate the quantity.
        /// </summary>
        private void OnUOMDialogButtonClicked(object sender, DialogClickEventArgs args)
        {
            // Which is the tapped row, and it indexes the adapter in the same order
            // CreateUOMDataAdapter added the units.
            UIProductUom uom = _adapter[args.Which];

            _pickputUOM.Text = uom.Name;
            // The stock's pick/put unit is overwritten here, so the record itself now carries the
            // chosen unit.
            _selectedStock.PickPutProductUom.Id = uom.Id;
            _selectedStock.PickPutProductUom.Name = uom.Name;
            _selectedProductUom = uom;
        }
        #endregion


        #region Serial Scanning
        /// <summary>
        /// Gaining focus arms the scanner for the serial field, while losing it disarms the
        /// scanner, restores the unfocused look and runs the Done handling so that a typed serial
        /// is checked.
        /// </summary>
        void OnSerialFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                SerialHasFocus();
            }
            else
            {
                // The scanner is turned off before styling so that a late scan is not delivered to
                // a field that has lost focus.
                DisableScanner();
                _serial.SetBackgroundResource(Resource.Drawable.customeinputdark);
                HelperFunctions.SetTextColor(_serial, Resource.Color.colorTextOffBlack);
                // A synthetic Done action reuses the editor-action check rather than duplicating
                // it.
                OnSerialEditorAction(sender, new TextView.EditorActionEventArgs(false, ImeAction.Done, null));
            }
        }

        /// <summary>
        /// Queries only for Next or Done, non-blank text, and text that differs from the last
        /// serial queried or loaded.
        /// </summary>
        void OnSerialEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other IME actions, such as Go or Send, fall through without a lookup.
            if (new ImeAction[] { ImeAction.Next, ImeAction.Done }.Contains(e.ActionId))
            {
                if (!string.IsNullOrWhiteSpace(_serial.Text) && _serial.Text != _lastSerialText)
                {
                    QueryScannedSerialBarcode(_serial.Text);
                }
            }
            // Not handling the action lets the keyboard's default behaviour, such as moving focus,
            // still happen.
            e.Handled = false;
        }

        /// <summary>
        /// Points the scanner at the serial field and registers the serial query as the callback
        /// for scans.
        /// </summary>
        private void SerialHasFocus()
        {
            EnableScanner(_serial);
            // The registered callback receives each successful scan, replacing any callback
            // registered for another field.
            HelperFunctions.RegisterSuccessfulScan(QueryScannedSerialBarcode);
            _serial.SetBackgroundResource(Resource.Drawable.customeinputfocus);
            HelperFunctions.SetTextColor(_serial, Resource.Color.colorBlack);
        }

        /// <summary>
        /// Records the barcode as the last serial before querying, then runs the lookup on the UI
        /// thread. Debtor-owned stock has its serial parsed by the server, and other stock keeps
        /// the barcode as scanned.
        /// </summary>
        private void QueryScannedSerialBarcode(string barcode)
        {
            IdleLogoutMonitor.Instance.ResetAlarm();
            // This is set before the lookup, so repeating the same text does not trigger a second
            // query even if this one fails.
            _lastSerialText = barcode;

            // The async lambda touches views, so it runs on the UI thread whatever thread calls
            // this method.
            RunOnUiThread(async () =>
            {
                ShowSearchingDialog();
                HideResponseFields();
                DisableScanner();

                try
                {
                    RestServiceFunctions rest = new RestServiceFunctions();

                    if (!string.IsNullOrWhiteSpace(barcode))
                    {
                        // Only stock owned by a debtor record type goes through the server parse.
                        if(_selectedStock.AccountOwner.RecordTypeId == RecordType.Debtor.Id)
                        {
                            barcode = await rest.ParseSolteraSerialForDebtor(barcode, _selectedStock.AccountOwner.Id);
                        }

                        // A null parse result is treated as a server failure, and the finally
                        // block below still dismisses the dialog.
                        if (barcode == null)
                        {
                            ShowErrorResponse("SERVER ERROR");

                            HelperFunctions.ShowInfoDialog(this, "Server Error", $"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}");
                            return;
                        }

                        // The parsed value replaces the field text and the last-queried value
                        // together, so it will not be looked up again.
                        _serial.Text = _lastSerialText = barcode;
                        PlaySound.PlayNotification(this, Resource.Raw.Beep3, false);
                    }
                }
                catch (Exception ex)
                {
                    PlaySound.PlayNotification(this, Resource.Raw.Beep2, false);

                    HelperFunctions.HandleQueryException(ex, $"StockTakeActivity.QueryScannedSerialBarcode [{barcode}]", null, this);
                }
                finally
                {
                    // Runs on every path, and the scanner is re-armed only if the serial field
                    // still holds focus.
                    DismissSeachDialog();

                    if (_serial.HasFocus)
                    {
                        SerialHasFocus();
                    }
                }
            });
        }

        #endregion

        #region Location Scanning

        /// <summary>
        /// Gaining focus arms the scanner for the location field, while losing it disarms the
        /// scanner, restores the unfocused look and runs the Done handling so that a typed location
        /// is looked up.
        /// </summary>
        void OnLocationFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                LocationHasFocus();
            }
            else
            {
                DisableScanner();
                _location.SetBackgroundResource(Resource.Drawable.customeinputdark);
                HelperFunctions.SetTextColor(_location, Resource.Color.colorTextOffBlack);
                // A synthetic Done action reuses the same check as the keyboard action.
                OnLocationEditorAction(sender, new TextView.EditorActionEventArgs(false, ImeAction.Done, null));
            }
        }

        /// <summary>
        /// Looks up the location for Next or Done when the text is non-blank and differs from the
        /// last location text.
        /// </summary>
        void OnLocationEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (new ImeAction[] { ImeAction.Next, ImeAction.Done }.Contains(e.ActionId))
            {
                if (!string.IsNullOrWhiteSpace(_location.Text) && _location.Text != _lastLocationText)
                {
                    // The returned task is not awaited; the lookup updates the form itself when it
                    // finishes.
                    QueryLocationBarcodeAsync(_location.Text);
                }
            }
            e.Handled = false;
        }

        /// <summary>
        /// Points the scanner at the location field and registers a callback that runs the location
        /// lookup on the UI thread.
        /// </summary>
        private void LocationHasFocus()
        {
            EnableScanner(_location);
            // Each scan starts an async lookup through RunOnUiThread, since the lookup shows
            // dialogs and edits views.
            HelperFunctions.RegisterSuccessfulScan((string barcode) =>
            {
                RunOnUiThread(async() =>
                {
                    await QueryLocationBarcodeAsync(barcode);
                });
            });

            _location.SetBackgroundResource(Resource.Drawable.customeinputfocus);
            HelperFunctions.SetTextColor(_location, Resource.Color.colorBlack);
        }

        #endregion

        #region Functions
        /// <summary>
        /// Acts only on devices where scanning is allowed and a built-in scanner exists; elsewhere
        /// it does nothing.
        /// </summary>
        private void DisableScanner()
        {
            if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.DisableScannerAsync("StockTakeActivity.DisableScanner");
            }
        }

        /// <summary>
        /// The optional field tells the scanner helper which field to use; calls without one pass
        /// null.
        /// </summary>
        private void EnableScanner(EditText barcodeField = null)
        {
            if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.EnableScannerAsync("StockTakeActivity.EnableScanner", this, barcodeField);
            }
        }

        /// <summary>
        /// Resolves a scanned or typed barcode to a storage bin. The result is true only when the
        /// server returns a non-blank full name, in which case the bin id and field text are
        /// updated; every other outcome returns false and leaves the current bin id as it was.
        /// </summary>
        private async Task<bool> QueryLocationBarcodeAsync(string barcode)
        {
            IdleLogoutMonitor.Instance.ResetAlarm();

            // The raw barcode is stored as the last location text before the lookup, so the same
            // text is not queried again from the editor action.
            _lastLocationText = barcode;
            DebugLogWriter.Instance.WriteLog("StockTakeActivity.QueryLocationBarcode - " + barcode);

            ShowSearchingDialog();
            HideResponseFields();
            DisableScanner();

            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                // A null result means the request itself failed, and the last response code then
                // tells a server error apart from other failures.
                VELVATRO.DTO.SmartSCAN.WMS.DTOCheckWmsLocationResponse result = await rest.CheckWHLocationName(barcode);

                if (result == null)
                {
                    string message = $"Response IS NULL. Barcode:{barcode} - Response Code:{rest.LastResponseCode} - Reason:{rest.LastResponseReason}";
                    DebugLogWriter.Instance.WriteLog("StockTakeActivity.QueryLocationBarcode - " + message);

                    // Status 500 shows "SERVER ERROR" and re-enables the scanner, while any other
                    // code shows a dialog with the code and reason.
                    int? statusCode = (int?)rest.LastResponseCode;
                    if (statusCode == 500)
                    {
                        ShowErrorResponse("SERVER ERROR");
                        EnableScanner();
                    }
                    else
                    {
                        ShowErrorResponse("RESPONSE ERROR");
                        HelperFunctions.ShowInfoDialog(this, "Response Error", $"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}");
                    }
                }
                else if(string.IsNullOrWhiteSpace(result.fullName))
                {
                    // Location name could not be found
                    ShowErrorResponse($"No location can be found for scanned barcode {barcode}");
                    // An unknown location keeps the scanner pointed at the location field so the
                    // user can scan again.
                    EnableScanner(_location);
                }
                else
                {
                    // The server's bin id and full name replace the current values, and these are
                    // what confirm will send.
                    _selectedStorageBinId = result.StorageBinId;
                    _location.Text = result.fullName;
                    ShowSuccessMessage("Location Exists");
                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleQueryLocationException(ex, barcode);
            }
            finally
            {
                // This runs even after the successful return, so the dialog always closes and a
                // focused location field is re-armed.
                DismissSeachDialog();

                if (_location.HasFocus)
                {
                    LocationHasFocus();
                }
            }
            // Reached on every path except the successful lookup.
            return false;
        }

        /// <summary>
        /// Plays the error sound, closes the progress dialog and re-arms the scanner on the
        /// location field before passing the exception to the shared handler.
        /// </summary>
        private void HandleQueryLocationException(Exception ex, string barcode)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Beep2, false);

            string category = $"StockTakeActivity.QueryLocationBarcode [{barcode}]";

            DismissSeachDialog();
            EnableScanner(_location);

            HelperFunctions.HandleQueryException(ex, category, null, this);
        }
        #endregion

        #region Display Options
        /// <summary>
        /// A blank message falls back to "Searching Database ...". The spinner cannot be cancelled
        /// by the user, so every caller must dismiss it on every path.
        /// </summary>
        private void ShowSearchingDialog(string displayMessage = "")
        {
            // Display progress wheel
            if (string.IsNullOrWhiteSpace(displayMessage))
            {
                displayMessage = "Searching Database ...";
            }

            // A new dialog is created on each call, and only the latest one is kept in the field.
            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage(displayMessage);
            _searchingDialog.Indeterminate = true;
#pragma warning disable CS0618 // Type or member is obsolete
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
#pragma warning restore CS0618 // Type or member is obsolete
            // Back and outside taps do not close it.
            _searchingDialog.SetCancelable(false);
            _searchingDialog.Show();
        }

        /// <summary>
        /// Safe to call more than once, since after the first call the field is null and later
        /// calls do nothing.
        /// </summary>
        private void DismissSeachDialog()
        {
            if (_searchingDialog != null)
            {
                _searchingDialog.Dismiss();
                _searchingDialog.Dispose();
                _searchingDialog = null;
            }
        }

        /// <summary>
        /// Clears and hides the message row so that a new request starts without an old result
        /// showing.
        /// </summary>
        private void HideResponseFields()
        {
            _responseText.Text = "";
            _responseText.Visibility = ViewStates.Gone;
            _responseImage.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Plays the error sound, shows the error icon and the message in the warning colour, and
        /// moves the license block below the message.
        /// </summary>
        private void ShowErrorResponse(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Beep2, false);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseImage.SetImageResource(Resource.Drawable.erroricon);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.colorWarning);
            _responseText.Text = description;

            // Anchoring the license label under the response text makes room for the now-visible
            // message row.
            RelativeLayout.LayoutParams layoutParameters = (RelativeLayout.LayoutParams)_licenseLabel.LayoutParameters;
            layoutParameters.AddRule(LayoutRules.Below, _responseText.Id);
        }

        /// <summary>
        /// Plays the success sound and shows the good icon with the message in the primary dark
        /// colour.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            PlaySound.PlayNotification(this, Resource.Raw.Beep3, false);

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;

            _responseText.Text = message;
            _responseImage.SetImageResource(Resource.Drawable.goodicon);

            HelperFunctions.SetTextColor(_responseText, Resource.Color.colorPrimaryDark);

            // Uses the same re-anchoring as the error message so that the success row also sits
            // above the license block.
            RelativeLayout.LayoutParams layoutParameters = (RelativeLayout.LayoutParams)_licenseLabel.LayoutParameters;
            layoutParameters.AddRule(LayoutRules.Below, _responseText.Id);
        }
        #endregion
    }
}
