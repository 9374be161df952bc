/*
 * Shows the outstanding allocations of one or more pick dockets as pick jobs grouped by storage
 * bin, and turns each barcode scan into a pick, a substitution or an error. On first start it
 * queries every docket at the same time. It then fetches allocations, product warehouse settings,
 * debtor WMS settings, storage types and, on some API versions, product settings, and builds
 * UIPickJob rows for the list adapter. A scan goes through a stock search to a selected pick job,
 * a location filter, or one of the GS1-128, GTIN, serial, custom-workflow or substitution screens.
 * Confirming a pick is handed to a retained fragment, and HandlePickResultsAsync takes its
 * results. Child screens are started through Parent, and their results come back through
 * HandleActivityResultAsync. That method relies on _scannedPickJob and on selections shared
 * through the Database singleton still holding what was chosen before the screen opened.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.OS;
using ZXing.Mobile;
using Newtonsoft.Json;
using Android.Views.InputMethods;
using Android.Runtime;
using System.Timers;
using SmartSCAN.UIClasses;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter.Crashes;
using System.Text;
using ZXing;
using Microsoft.Extensions.DependencyInjection;

using Environment = System.Environment;
using ActivityRequestCode = SmartSCAN.HelperFunctions.ActivityRequestCodes;
using VELVATRO.DTO.SmartSCAN.WMS;
using SmartSCAN.Activities.DTClasses;
using VELVATRO.DTO.SmartSCAN;
using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity;
using Obdero.Client.Infrastructure.Services.Api.PickDockets;
using Obdero.Client.Infrastructure.Services.Api.Products;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Contracts.Frontend.Products.GetProductSettings;
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;
using Obdero.ErpShared;
using Obdero.ErpShared.Enums.Inventory.Product;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations;
using Obdero.Contracts.Frontend.Entities.StorageTypes;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Client.Infrastructure.Services.Api.Products.DTClasses.GetProductWarehouseSettings;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations;

namespace SmartSCAN
{
    /// <summary>
    /// Runs inside a tabbed parent: HideTabs and GoToServicesScreen cast Parent to
    /// PickDocketTabbedActivity, and child screens are started with Parent.StartActivityForResult.
    /// Their results therefore reach this class through the public HandleActivityResultAsync rather
    /// than through its own OnActivityResult override.
    /// </summary>
    [Activity(Label = "PickDocketActivity", Theme = "@style/ActivityTheme")]
    public class PickDocketActivity : Activity
    {
        #region Events

        /// <summary>
        /// Raised once by LoadPickDocketsAsync on the UI thread, with every loaded docket, but only
        /// when both the docket query and the pick job query succeeded. A refresh of allocations
        /// never raises it again.
        /// </summary>
        public event EventHandler<IReadOnlyCollection<DTOPickDocket>> DocketsLoaded;

        /// <summary>
        /// True once any handler is attached to DocketsLoaded; it says nothing about whether the
        /// event has already been raised.
        /// </summary>
        public bool IsEventHandlerInitialised
        {
            get { return DocketsLoaded != null; }
        }

        #endregion Events

        #region Private Members

        /// <summary>
        /// Holds the prompt text as it came from the layout, captured in LoadInstructionsLayout, so
        /// OnInstructionsClick can rebuild the prompt with or without the click suffix instead of
        /// appending to whatever is currently shown.
        /// </summary>
        string _instructionsPromptText = string.Empty;
        /// <summary>
        /// Lets OnStart start the docket load only once. It is true for a new instance;
        /// DisplaySavedState clears it, and DisplaySavedDocket sets it again when the bundle
        /// carried dockets, so only those restored instances reload.
        /// </summary>
        bool _firstDisplay = true;
        /// <summary>
        /// A System.Timers timer with a 5000 ms interval; OnCreate turns AutoReset off, so once
        /// ReturnToHomeScreen enables it, Elapsed fires a single time on a thread-pool thread.
        /// </summary>
        Timer _timer = new Timer(5000);
        /// <summary>
        /// The drawable and colour of the response banner are kept in fields, not only on the
        /// views, because OnSaveInstanceState writes them to the bundle and
        /// DisplaySavedResponseText reapplies them.
        /// </summary>
        int _responseImageId = Resource.Drawable.tickGreen;
        int _responseTextColorId = Resource.Color.Black;

        private RelativeLayout _framingLayout = null;

        private RelativeLayout _instructionsLayout;

        private TextView _instructions;

        private TextView _instructionsPrompt;
        private TextView _queryResults;
        private Button _scanButton;
        private TextView _responseText;
        private TextView _confirmedDocket;
        private ImageView _responseImage;
        private ExpandableListView _detailsList;
        private PickDetailsAdapter _listAdapter;
        private View _topSeparator;

        private Database _database = null;

        private EditText _barcodeEntry;
        private ImageButton _clearButton;
        /// <summary>
        /// Filled from the intent extra for a new instance and from the bundle after recreation;
        /// also passed on to the GS1-128, location and licence-plate selection screens.
        /// </summary>
        private string[] _docketNumbers;
        private string _docketNumbersCsv;
        private bool _allowPromptForServices;
        /// <summary>
        /// Keyed by the docket Id returned from the query. It stays null until the first load
        /// succeeds and is set back to null by GoBack. Many methods index it with a pick job's
        /// DocketId, so a job's docket must be in it.
        /// </summary>
        private Dictionary<int, DTOPickDocket> _docketsById;
        /// <summary>
        /// Rebuilt by CreatePickJobsFromPickAllocations on every allocation query; each entry
        /// covers all allocations that share a licence plate and the same three units of measure.
        /// </summary>
        private IReadOnlyCollection<UIPickJob> _pickJobs;
        /// <summary>
        /// Empty, not null, when product settings were not fetched for the current API version, so
        /// GetValueOrDefault lookups simply yield null.
        /// </summary>
        private IReadOnlyDictionary<int, IProductSettings> _productSettingsById;
        /// <summary>
        /// Null when the API version is too old for storage types; SearchForScannedBarcodeAsync
        /// then treats double location scan as off.
        /// </summary>
        private IReadOnlyCollection<IStorageType> _storageTypes;
        private bool _pickedStatusEnabled;
        private bool _allowManualSubstitution;
        private bool _allowAutomaticSubstitution;

        private string _clickToShow = "(Click to show)";

        /// <summary>
        /// The pick job picked out by the current scan, location screen or long click. It must
        /// survive while a child screen is open, because the result handlers pick or substitute it.
        /// ClearMemoryData resets it.
        /// </summary>
        private UIPickJob _scannedPickJob = null;
        private Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand _scannedStock = null;
        /// <summary>
        /// Switches LoadPickDocketsAsync between the full docket load and a plain allocation
        /// refresh, and makes ProcessScannedBarcode ignore scans until the first load has displayed
        /// jobs.
        /// </summary>
        private bool _docketLoaded = false;
        /// <summary>
        /// Token stamped by ShowSearchingDialog. LoadPickDocketsAsync copies it before awaiting and
        /// compares it afterwards. A cancelled search dialog blanks it, and a newer search restamps
        /// it; either way the older response is dropped.
        /// </summary>
        private string _searchDate = "";

        private bool _instructionsExpanded = false;

        /// <summary>
        /// QueryBarcodeScan checks this: while paused it only sets _isPickQueued, and OnResume then
        /// clears the flag and starts the queued pick through the retained fragment.
        /// </summary>
        private bool _isPaused = false;
        private bool _isPickQueued = false;
        /// <summary>
        /// The storage bin of the last successful pick; DisplayPickJobs sorts that bin's group to
        /// the top of the list.
        /// </summary>
        private int? _lastPickJobStorageBinId = null;
        /// <summary>
        /// Text of the open picking dialog, written to the bundle by OnSaveInstanceState so
        /// DisplaySavedState can show the same dialog again after recreation.
        /// </summary>
        private string _dialogText = "";

        /// <summary>
        /// Carries the pick confirmation. After recreation DisplaySavedState finds it again by its
        /// tag, and RemoveRetainedFragments detaches it once results are handled.
        /// </summary>
        private QueryPickRetainedFragment _retainedQueryPick = null;
        /// <summary>
        /// Created in OnCreate and disposed at the end of OnDestroy; every API service field below
        /// is resolved from it and lives only as long as this activity.
        /// </summary>
        private IServiceScope _scope;
        private IDebtorService _debtorApiService;
        private IDocketService _docketApiService;
        private IEntityService _entityApiService;
        private IPickDocketService _pickDocketApiService;
        private IProductService _productApiService;
        private IStockService _stockApiService;
        private IPickAllocationService _pickAllocationApiService;

        /// <summary>
        /// Whether the scanner should be on. EnableScanner sets it, DisableScanner clears it, and
        /// OnPause overwrites it with the hardware state so OnResume knows whether to turn the
        /// scanner back on.
        /// </summary>
        private bool _wasEnabled = false;

        #endregion Private Members

        /// <summary>
        /// The extra keys written here are the ones DisplayNewInstance reads; docketNumbers is
        /// enumerated once by ToArray.
        /// </summary>
        public static Intent CreateIntent(Context packageContext, IEnumerable<string> docketNumbers, bool allowPromptForServices)
        {
            var intent = new Intent(packageContext, typeof(PickDocketActivity));
            intent.PutExtra("_docketNumbers", docketNumbers.ToArray());
            intent.PutExtra("_allowPromptForServices", allowPromptForServices);
            return intent;
        }

        #region Activity Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.picking_search_activity);
            // The scope and all services are resolved before any load can start, since OnStart may
            // run LoadPickDocketsAsync straight after OnCreate.
            _scope = Startup.CreateScope();
            _debtorApiService = _scope.ServiceProvider.GetRequiredService<IDebtorService>();
            _docketApiService = _scope.ServiceProvider.GetRequiredService<IDocketService>();
            _entityApiService = _scope.ServiceProvider.GetRequiredService<IEntityService>();
            _pickDocketApiService = _scope.ServiceProvider.GetRequiredService<IPickDocketService>();
            _productApiService = _scope.ServiceProvider.GetRequiredService<IProductService>();
            _stockApiService = _scope.ServiceProvider.GetRequiredService<IStockService>();
            _pickAllocationApiService = _scope.ServiceProvider.GetRequiredService<IPickAllocationService>();

            _timer.Elapsed += TimerElapsed;
            // With AutoReset off the timer fires once per enable, which TimerElapsed needs because
            // it disposes the timer.
            _timer.AutoReset = false;

            _database = Database.Instance;

            // Controls must be looked up before InitialiseScanner, which touches the scan button
            // and bottom separator, and before the adapter is attached to the details list.
            LoadControls();
            InitialiseScanner(savedInstanceState);

            _detailsList.Visibility = ViewStates.Gone;
            _listAdapter = new PickDetailsAdapter(this, _detailsList);

            _detailsList.SetAdapter(_listAdapter);
            _detailsList.ItemLongClick += OnItemLongClick;
            _detailsList.ChildClick += OnChildClick;

            // A null bundle means a fresh start from the intent; otherwise the docket numbers,
            // response banner, dockets and picking dialog come from the saved state.
            if (savedInstanceState == null)
            {
                DisplayNewInstance();
            }
            else
            {
                DisplaySavedState(savedInstanceState);
            }

            // Kept hidden until LoadPickDocketsAsync finds every docket at or past Picked.
            _confirmedDocket.Visibility = ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            // Finish is called before the base handler, so pressing back always ends this
            // activity.
            Finish();
            base.OnBackPressed();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            DebugLogWriter.Instance.WritePickDocketLog("OnSaveInstanceState");

            // Docket data is saved as JSON, so a recreated activity that had dockets loads them and
            // their picks again.
            outState.PutStringArray("_docketNumbers", _docketNumbers);

            // The banner is saved only while visible; when the keys are missing,
            // DisplaySavedResponseText hides the response fields instead.
            if (_responseText.Visibility == ViewStates.Visible)
            {
                outState.PutString("_responseText", _responseText.Text);
                outState.PutInt("_responseImageId", _responseImageId);
                outState.PutInt("_responseTextColorId", _responseTextColorId);
            }
            if (_docketsById != null)
            {
                outState.PutString("_docketsById", JsonConvert.SerializeObject(_docketsById));
            }

            // The dialog text is saved only while a picking dialog exists; DisplaySavedState
            // reopens the dialog only when this key is present.
            if (_pickingDialog != null)
            {
                outState.PutString("_pickingDialog", _dialogText);
            }
        }

        private void DisplayNewInstance()
        {
            _docketNumbers = Intent.GetStringArrayExtra("_docketNumbers");
            _docketNumbersCsv = string.Join(", ", _docketNumbers);

            // When the extra is missing this defaults to true, so HandleDocketPicked may still
            // offer the services prompt.
            _allowPromptForServices = Intent.GetBooleanExtra("_allowPromptForServices", true);

            DebugLogWriter.Instance.WritePickDocketLog($"DISPLAY NEW INSTANCE - DktNum:{_docketNumbersCsv}");
            _queryResults.Text = "";
            HideResponseFields();
        }

        private void DisplaySavedState(Bundle savedInstanceState)
        {
            _docketNumbers = savedInstanceState.GetStringArray("_docketNumbers");
            _docketNumbersCsv = string.Join(", ", _docketNumbers);

            DebugLogWriter.Instance.WritePickDocketLog($"DisplaySavedState - DktNum:{_docketNumbersCsv}");
            // Cleared here so a restored instance without saved dockets does not reload in
            // OnStart; DisplaySavedDocket sets it back when dockets were saved.
            _firstDisplay = false;
            DisplaySavedResponseText(savedInstanceState);
            DisplaySavedDocket(savedInstanceState);

            var fm = FragmentManager;
            // Picks up a fragment that was started before recreation, so a pick still in progress
            // can reach this new instance.
            _retainedQueryPick = (QueryPickRetainedFragment)fm.FindFragmentByTag("QueryPickRetainedFragment");

            if (savedInstanceState.ContainsKey("_pickingDialog"))
            {
                ShowPickingDialog(savedInstanceState.GetString("_pickingDialog"));
            }
        }

        /// <summary>
        /// Restores the dictionary and re-arms the first load. _docketLoaded is still false in the
        /// new instance, so OnStart runs the full docket query again rather than a refresh.
        /// </summary>
        private void DisplaySavedDocket(Bundle savedInstanceState)
        {
            if (savedInstanceState.ContainsKey("_docketsById"))
            {
                _docketsById = JsonConvert.DeserializeObject<Dictionary<int, DTOPickDocket>>(savedInstanceState.GetString("_docketsById"));

                _firstDisplay = true;
            }
        }

        private void DisplaySavedResponseText(Bundle savedInstanceState)
        {
            if (savedInstanceState.ContainsKey("_responseText"))
            {
                _responseImage.Visibility = ViewStates.Visible;
                _responseText.Visibility = ViewStates.Visible;
                _responseImageId = savedInstanceState.GetInt("_responseImageId");
                _responseImage.SetImageResource(_responseImageId);
                _responseTextColorId = savedInstanceState.GetInt("_responseTextColorId");
                HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
                _responseText.Text = savedInstanceState.GetString("_responseText");
                // The instructions block is moved below the response text so the restored banner
                // does not overlap it.
                var layoutParams = (RelativeLayout.LayoutParams)_instructionsLayout.LayoutParameters;
                layoutParams.AddRule(LayoutRules.Below, _responseText.Id);
            }
            else
            {
                HideResponseFields();
            }
        }

        private void LoadControls()
        {
            _framingLayout = FindViewById<RelativeLayout>(Resource.Id.framingLayout);

            _barcodeEntry = FindViewById<EditText>(Resource.Id.barcodeEntry);
            _barcodeEntry.KeyPress += OnBarcodeEntryKeyPress;
            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            // Clears only the text; the scanner and response fields are left as they are.
            _clearButton.Click += (a, d) => { _barcodeEntry.Text = ""; };
            _detailsList = FindViewById<ExpandableListView>(Resource.Id.detailsList);
            _queryResults = FindViewById<TextView>(Resource.Id.queryResults);
            _scanButton = FindViewById<Button>(Resource.Id.scanButton);
            _responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
            _responseText = FindViewById<TextView>(Resource.Id.responseText);
            _confirmedDocket = FindViewById<TextView>(Resource.Id.confirmedDocket);
            _topSeparator = FindViewById<View>(Resource.Id.top_separator);

            LoadInstructionsLayout();
        }

        private void LoadInstructionsLayout()
        {
            _instructionsLayout = FindViewById<RelativeLayout>(Resource.Id.instructionsLayout);

            _instructionsPrompt = FindViewById<TextView>(Resource.Id.instructionsPrompt);
            // Read before DisplayInstructions or OnInstructionsClick can change the prompt, so it
            // holds the layout's own text.
            _instructionsPromptText = _instructionsPrompt.Text;
            _instructionsPrompt.Click += OnInstructionsClick;

            _instructions = FindViewById<TextView>(Resource.Id.instructions);
            _instructions.Visibility = ViewStates.Gone;
            _instructions.Click += OnInstructionsClick;
        }

        /// <summary>
        /// Does nothing when scanning is not allowed. A device with a built-in scanner hides the
        /// scan button, and its scans arrive through RegisterSuccessfulScan in OnResume. Other
        /// devices launch the camera scanner from the scan button.
        /// </summary>
        private void InitialiseScanner(Bundle savedInstanceState)
        {
            if (!HelperFunctions.IsScanningAllowed) return;

            if (HelperFunctions.HasBuiltinScanner)
            {
                FindViewById<View>(Resource.Id.bottom_separator).Visibility = ViewStates.Invisible;
                _scanButton.Visibility = ViewStates.Invisible;
            }
            else
            {
                _scanButton.Touch += OnScanButtonTouch;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The first load runs for a new instance and for a restored instance with saved
            // dockets. Other restored instances clear _firstDisplay.
            if (_firstDisplay)
            {
                // The first load counts as activity, so the idle monitor's alarm is reset before
                // the search starts.
                IdleLogoutMonitor.Instance.ResetAlarm();
                _firstDisplay = false;
                // The load is posted to the UI thread so that the dialogs and views it updates
                // after each await are touched from the main thread.
                RunOnUiThread(async () =>
                {
                    await LoadPickDocketsAsync();
                });
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            _isPaused = false;

            // Paired with UnregisterConnectionChange in OnPause, so network changes are only
            // toasted while this screen is in front.
            NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);

            if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
            {
                // The scan callback is registered on every resume because OnPause unregisters it.
                HelperFunctions.RegisterSuccessfulScan(ProcessScannedBarcode);

                string resumeMessage = string.Format("OnResume: Activity:{0} - WasEnabled:{1}", "PickDocketActivity", _wasEnabled);
                DebugLogWriter.Instance.WriteEnableScannerLog(resumeMessage);

                // The hardware scanner is re-enabled only if it was enabled when the activity
                // paused. A screen left in its disabled state, for example during a pick, stays
                // disabled.
                if (_wasEnabled)
                {
                    HelperFunctions.EnableScannerAsync("PickDocketActivity.OnResume", this, _barcodeEntry);
                }
            }

            // Runs a pick that QueryBarcodeScan deferred while the activity was paused.
            if (_isPickQueued)
            {
                _isPickQueued = false;
                MarkPickJobsAsPickedInRetainedFragment();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            _isPaused = true;

            NetworkStateReceiver.Instance.UnregisterConnectionChange();

            if (HelperFunctions.IsScanningAllowed)
            {
                // The hardware state is captured before the scanner is disabled below; otherwise
                // OnResume would always see it as off.
                _wasEnabled = HelperFunctions.IsHardwareScannerEnabled();
                string pauseMessage = string.Format("{0}: Activity:{1} - WasEnabled:{2}", "OnPause", "PickDocketActivity", _wasEnabled);
                DebugLogWriter.Instance.WriteEnableScannerLog(pauseMessage);
                HelperFunctions.UnregisterSuccessfulScan();
                HelperFunctions.DisableScannerAsync("PickDocketActivity.OnPause");
            }
        }

        public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
        {
            Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
        }

        protected void HideSoftInput()
        {
            // Hides the keyboard tied to the barcode entry's window so it does not cover the
            // results after a scan.
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputManager.HideSoftInputFromWindow(_barcodeEntry.ApplicationWindowToken, HideSoftInputFlags.None);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            DebugLogWriter.Instance.WritePickDocketLog($"OnDestroy START");
            // Clears the shared selections on the Database singleton as well as local ones, then
            // drops the reference and the key handler. The scope is disposed last, after the
            // closing log line.
            ClearMemoryData();
            _database = null;
            _barcodeEntry.KeyPress -= OnBarcodeEntryKeyPress;

            _timer?.Dispose();

            _retainedQueryPick = null;

            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation("Pick Docket Closed - Dkt#:" + _docketNumbersCsv, false);

            _scope.Dispose();
        }
        #endregion Activity Methods

        #region Barcode Entry
        public void OnBarcodeEntryKeyPress(object sender, View.KeyEventArgs e)
        {
            // Keys other than Enter are left unhandled so the EditText still receives typed
            // characters.
            e.Handled = false;
            if (e.KeyCode == Keycode.Enter)
            {
                // Enter is consumed on both key down and key up, but only key up processes the
                // text, so one press triggers one search; the text is upper-cased first.
                if (e.Event.Action == KeyEventActions.Up)
                {
                    if (string.IsNullOrWhiteSpace(_barcodeEntry.Text))
                    {
                        Toast.MakeText(this, "No data has been entered", ToastLength.Long).Show();
                    }
                    else
                    {
                        string barcode = _barcodeEntry.Text.ToUpper();
                        ProcessScannedBarcode(barcode);
                    }
                }
                e.Handled = true;
            }
        }
        #endregion Barcode Entry

        #region Instructions
        /// <summary>
        /// Blank text hides the whole instructions block. Otherwise TextTooWide decides, using the
        /// framing layout's horizontal padding: wide text starts collapsed with the click suffix on
        /// the prompt, short text is shown at once.
        /// </summary>
        private void DisplayInstructions(string instructions)
        {
            if (string.IsNullOrWhiteSpace(instructions))
            {
                _instructionsLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                instructions = instructions.Trim();

                _instructionsLayout.Visibility = ViewStates.Visible;
                var isInstructionsTooWide = HelperFunctions.TextTooWide(instructions, _instructions.Paint, _framingLayout.PaddingLeft + _framingLayout.PaddingRight, Resources.DisplayMetrics);
                if (isInstructionsTooWide)
                {
                    _instructionsPrompt.Text += _clickToShow;
                    _instructions.Visibility = ViewStates.Gone;
                }
                else
                {
                    _instructions.Visibility = ViewStates.Visible;
                }
                _instructions.Text = instructions;
            }
        }

        /// <summary>
        /// Toggles between the collapsed state, where the prompt gets the suffix, and the expanded
        /// state, where the prompt is restored from the saved original text.
        /// </summary>
        private void OnInstructionsClick(object sender, EventArgs e)
        {
            if (_instructionsExpanded)
            {
                _instructions.Visibility = ViewStates.Gone;
                _instructionsPrompt.Text = _instructionsPromptText + _clickToShow;
            }
            else
            {
                _instructions.Visibility = ViewStates.Visible;
                _instructionsPrompt.Text = _instructionsPromptText;
            }

            _instructionsExpanded = !_instructionsExpanded;
        }
        #endregion Instructions

        #region PickDocket
        private async Task LoadPickDocketsAsync()
        {
            DebugLogWriter.Instance.WritePickDocketLog($"QueryJobDetails - docketNumber:{_docketNumbersCsv}");
            // The scanner is off while loading. ShowSearchingDialog stamps a fresh _searchDate,
            // and the copy taken next is what stale responses are detected against.
            DisableScanner();
            ShowSearchingDialog();
            string search = string.Copy(_searchDate);

            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                if (!_docketLoaded)
                {
                    DateTime taskStart = DateTime.Now;

                    // Each docket gets its own RestServiceFunctions, so LastResponseCode and
                    // LastResponseReason belong to that docket's request. The queries run
                    // together, and WhenAll waits for every one.
                    var getDocketTasks = _docketNumbers.Select(async docketNumber =>
                    {
                        var docketRest = new RestServiceFunctions();
                        var docket = await docketRest.QueryPickDocket(docketNumber);
                        return (docket, docketRest.LastResponseCode, docketRest.LastResponseReason);
                    }).ToArray();
                    var getDocketResults = await Task.WhenAll(getDocketTasks);

                    DateTime responseTime = DateTime.Now;
                    // A cancelled dialog blanks _searchDate, so the comparison fails and the
                    // results are discarded. That return skips the dismiss and the scanner update
                    // below.
                    if (!_searchDate.Equals(search))
                    {
                        string staleMessage = string.Format("QueryJobDetails - Response Received IS STALE. _search={0} : check:{1}", _searchDate, search);
                        DebugLogWriter.Instance.WritePickDocketLog(staleMessage);
                        return;
                    }

                    // Picks the first non-blank server error among the returned dockets; null
                    // dockets give no error here because of the ?. access.
                    string error = getDocketResults.Select(r => r.docket?.ErrorMessage).FirstOrDefault(error => !string.IsNullOrWhiteSpace(error));
                    // A null docket is treated as a failed request. The response code and reason
                    // of the first failed docket are shown, and the screen stays open with "Query
                    // Error".
                    if (getDocketResults.Any(r => r.docket == null))
                    {
                        var errored = getDocketResults.First(r => r.docket == null);
                        PlaySound.PlayNotification(this, Resource.Raw.error, false);
                        _queryResults.Text = "Query Error";
                        rest.LogDebug($"PickDocketActivity Error - QueryJobDetails - Response Code:{errored.LastResponseCode} / Reason:{errored.LastResponseReason}", false);

                        HelperFunctions.ShowInfoDialog(this, "Response Error", $"Response Code:{errored.LastResponseCode}{Environment.NewLine}Reason:{errored.LastResponseReason}");
                    }
                    else if (!string.IsNullOrWhiteSpace(error))
                    {
                        // A docket the server answered with an error message ends the screen:
                        // GoBack shows the error and goes back once it is dismissed.
                        BackWithError(error);
                    }
                    else
                    {
                        // ToDictionary throws on a duplicate Id, for example if the same docket
                        // number was passed twice. The catch below then handles it like any other
                        // query exception.
                        _docketsById = getDocketResults.Select(r => r.docket).ToDictionary(docket => docket.Id);

                        var updateErrorMessage = await UpdatePickJobsAsync();

                        if (string.IsNullOrWhiteSpace(updateErrorMessage))
                        {
                            _docketLoaded = true;
                            DocketsLoaded?.Invoke(this, _docketsById.Values);

                            // When every docket is at Picked or beyond, scanning input is removed
                            // for good. The branches below then choose which status message, if
                            // any, to show.
                            if (_docketsById.Values.All(docket => docket.Status >= DocketStatus.Picked))
                            {
                                _instructionsLayout.Visibility = ViewStates.Gone;
                                _barcodeEntry.Visibility = ViewStates.Gone;
                                _clearButton.Visibility = ViewStates.Gone;
                                _topSeparator.Visibility = ViewStates.Gone;
                                DisableScanner();
                            }
                            // Only the first matching branch runs, and each shows the lowest
                            // status among the dockets. A mix of Unpicked and Picked dockets
                            // matches none, so no instructions or status banner appear.
                            if (_docketsById.Values.All(docket => docket.Status >= DocketStatus.Rejected))
                            {
                                var minStatus = _docketsById.Values.Min(docket => docket.Status);
                                HideTabs();
                                ShowErrorResponse($"Docket is {minStatus}");
                            }
                            else if (_docketsById.Values.All(docket => docket.Status >= DocketStatus.Picked))
                            {
                                var minStatus = _docketsById.Values.Min(docket => docket.Status);
                                _confirmedDocket.Visibility = ViewStates.Visible;
                                _confirmedDocket.Text = $"Docket has been {minStatus}";
                            }
                            else if (_docketsById.Values.All(docket => docket.Status == DocketStatus.Unpicked))
                            {
                                // Builds one line per docket that has instructions, in the form
                                // "Number: Instructions"; Distinct removes identical lines.
                                var instructions = string.Join(Environment.NewLine, _docketsById.Values.Where(docket => !string.IsNullOrWhiteSpace(docket.Instructions)).Select(docket => docket.Number + ": " + docket.Instructions).Distinct());
                                DisplayInstructions(instructions);

                                var doc = _docketsById.Values.First();
                                // Performance is logged from the first docket's server timings
                                // only, against the wall time of the whole concurrent query.
                                SendQueryDocketDetailsPerformance("Query Pick Docket", taskStart, responseTime, doc.QueryTimeMilliseconds, doc.ServerTimeMilliseconds);
                            }
                        }
                        else
                        {
                            BackWithError(updateErrorMessage);
                        }
                    }
                }
                else
                {
                    if (!_searchDate.Equals(search))
                    {
                        rest.LogDebug("UpdateJobDetails - Response Received IS STALE. _search=" + _searchDate + " : check:" + search, false);
                        return;
                    }

                    // The refresh path reloads allocations only; on success QueryPickJobsAsync has
                    // already redrawn the list, so only an error needs handling here.
                    string loadPickJobsErrorMessage = await QueryPickJobsAsync();

                    if (!string.IsNullOrWhiteSpace(loadPickJobsErrorMessage))
                    {
                        PlaySound.PlayNotification(this, Resource.Raw.error, false);
                        _queryResults.Text = "Query Error";
                        rest.LogDebug("PickDocketActivity Error - UpdateJobDetails - Reason:" + loadPickJobsErrorMessage, false);
                        HelperFunctions.ShowInfoDialog(this, "Response Error", $"Reason: {loadPickJobsErrorMessage}");
                    }
                }

                // Reached only when no exception occurred and no stale check returned; the catch
                // path leaves closing dialogs to the exception handlers.
                DismissSeachDialog();
            }
            catch (System.Exception ex)
            {
                HandleQueryDocketException(ex);
            }

            // Runs after success, failure or exception: scanning stays on only while at least one
            // loaded docket is still Unpicked.
            if (_docketsById != null && _docketsById.Values.Any(docket => docket.Status == DocketStatus.Unpicked))
            {
                EnableScanner();
            }
            else
            {
                DisableScanner();
            }
        }

        /// <summary>
        /// Returns the error text from QueryPickJobsAsync, null or blank on success, and redraws
        /// the list only when there was no error.
        /// </summary>
        async Task<string> UpdatePickJobsAsync()
        {
            string error = await QueryPickJobsAsync();
            if (string.IsNullOrWhiteSpace(error))
            {
                DisplayPickJobs();
            }

            return error;
        }

        async Task<string> QueryPickJobsAsync()
        {
            string error = null;
            // One allocation request per docket, run together; each result is paired with its
            // docket Id so allocations can be traced back to their docket.
            var getPickAllocationTasks = _docketsById.Keys.Select(async (int docketId) =>
            {
                var result = await _docketApiService.GetPickAllocationsAsync(docketId);
                return (docketId, result);
            });
            var getPickAllocationResults = await Task.WhenAll(getPickAllocationTasks);

            var getPickAllocationsWithErrors = getPickAllocationResults.Where(r => !r.result.HasSucceeded).ToArray();

            // If any docket's allocations fail, nothing else is fetched and the cached jobs and
            // settings stay as they were. The message is a header line plus the distinct errors.
            if (getPickAllocationsWithErrors.Any())
            {
                error = string.Join(Environment.NewLine, new[] { "Failed to load Allocations." }.Concat(getPickAllocationsWithErrors.SelectMany(r => r.result.Errors).Distinct()));
            }
            else
            {
                var allPickAllocations = getPickAllocationResults
                    .SelectMany(r => r.result.Value
                        .DetailedPickAllocations
                        .Select(a => (r.docketId, a)))
                    .ToArray();

                // One warehouse-settings request per distinct product and warehouse pair. For
                // example, three allocations of product 5 in warehouse 1 and one in warehouse 2
                // give two requests.
                var productWarehouseSettingsIds = allPickAllocations
                    .Select(pa => (pa.a.ProductId, pa.a.WarehouseId))
                    .Distinct();

                var fetchProductWarehouseSettings = productWarehouseSettingsIds
                    .Select((pw) => _productApiService.GetProductWarehouseSettingsAsync(pw.ProductId, pw.WarehouseId))
                    .ToArray();

                // Debtor WMS settings come from the first docket's account owner only, so all
                // loaded dockets share one set of substitution and picked-status rules.
                var firstDocket = _docketsById.Values.First();

                // An owner that is not a debtor gets a completed successful result with a null
                // value, so the later checks pass and the ?? defaults decide the flags.
                var fetchDebtorWmsSettings = firstDocket.AccountOwnerRecordTypeId == RecordType.Debtor.Id
                    ? _debtorApiService.GetDebtorWmsSettingsAsync(firstDocket.AccountOwnerId)
                    : Task.FromResult<IResult<IDebtorWmsSettings>>(DTResult<IDebtorWmsSettings>.Succeed(null));

                // Storage types are requested only from APIVersion23_23_0 onwards; older APIs get
                // a successful null result, which leaves _storageTypes null.
                var fetchStorageTypes = Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion23_23_0)
                    ? _entityApiService.GetStorageTypesAsync(Database.Instance.EntityId)
                    : Task.FromResult<IResult<IStorageTypeCollection>>(DTResult<IStorageTypeCollection>.Succeed(null));

                // All requests start before anything is awaited, so the debtor, storage type and
                // per-product calls run at the same time.
                var tasksToRun = new List<Task> { fetchDebtorWmsSettings, fetchStorageTypes };
                tasksToRun.AddRange(fetchProductWarehouseSettings);

                Task<IResult<IProductSettings>>[] fetchProductSettings = null;
                // Product settings are fetched only when the API is at least APIVersion23_22_3 and
                // not exactly APIVersion23_23_0; otherwise fetchProductSettings stays null.
                if (Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion23_22_3) &&
                    Database.ApiVersion != Database.APIVersion23_23_0)
                {
                    var productIds = allPickAllocations.Select(pa => pa.a.ProductId).Distinct();
                    fetchProductSettings = productIds
                        .Select((productId) => _productApiService.GetProductSettingsAsync(productId))
                        .ToArray();
                    tasksToRun.AddRange(fetchProductSettings);
                }

                await Task.WhenAll(tasksToRun);

                // Every task has already finished after the WhenAll above; these awaits only
                // unwrap the typed results.
                var productWarehouseSettingsResults = await Task.WhenAll(fetchProductWarehouseSettings);

                var debtorSettingsResult = await fetchDebtorWmsSettings;

                var storageTypesResult = await fetchStorageTypes;

                var productSettingsResults = fetchProductSettings != null
                    ? await Task.WhenAll(fetchProductSettings)
                    : null;

                // Errors from every source are collected, each group headed by its own "Failed to
                // load" line, so one message can report several failures together.
                List<string> errors = new();
                if (productWarehouseSettingsResults.Any(result => !result.HasSucceeded))
                {
                    errors.AddRange(productWarehouseSettingsResults.Where(result => !result.HasSucceeded).SelectMany(result => result.Errors).Prepend("Failed to load Product Warehouse Settings."));
                }

                if (productSettingsResults != null)
                {
                    if (productSettingsResults.Any(result => !result.HasSucceeded))
                    {
                        errors.AddRange(productSettingsResults.Where(result => !result.HasSucceeded).SelectMany(result => result.Errors).Prepend("Failed to load Product Settings."));
                    }
                }

                if (!debtorSettingsResult.HasSucceeded)
                {
                    errors.AddRange(debtorSettingsResult.Errors.Prepend("Failed to load Debtor WMS Settings."));
                }

                if (storageTypesResult != null && !storageTypesResult.HasSucceeded)
                {
                    errors.AddRange(storageTypesResult.Errors.Prepend("Failed to load Storage Types."));
                }

                if (errors.Any())
                {
                    error = string.Join(Environment.NewLine, errors);
                }
                else
                {
                    // Manual substitution is read from the debtor only when this version check
                    // passes; on other APIs it is always allowed.
                    var apiIs23_22_4 = Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion23_22_4) && Database.ApiVersion != Database.APIVersion23_23_0;
                    // With no debtor settings, picked status and automatic substitution default to
                    // off and manual substitution to on.
                    _pickedStatusEnabled = debtorSettingsResult.Value?.RequirePickedBeforeConfirmed ?? false;
                    _allowManualSubstitution = apiIs23_22_4 ? debtorSettingsResult.Value?.AllowManualSubstitution ?? true : true;
                    _allowAutomaticSubstitution = debtorSettingsResult.Value?.AllowAutomaticSubstitution ?? false;
                    // Keys are unique because the product Ids were made distinct before fetching.
                    _productSettingsById = productSettingsResults != null
                        ? productSettingsResults.Select(r => r.Value).ToDictionary(ps => ps.ProductId)
                        : new Dictionary<int, IProductSettings>();
                    _storageTypes = storageTypesResult?.Value?.StorageTypes;
                    CreatePickJobsFromPickAllocations(allPickAllocations, productWarehouseSettingsResults.Select(x => x.Value));
                    DisplayPickJobs();
                }
            }

            return error;
        }

        /// <summary>
        /// The order of productWarehouseSettings does not matter, because they are turned into a
        /// dictionary keyed by product and warehouse. Every allocation's pair is present, since the
        /// settings were fetched for exactly these pairs.
        /// </summary>
        private void CreatePickJobsFromPickAllocations(IEnumerable<(int docketId, DTDocketDetailedPickAllocation allocation)> pickAllocations, IEnumerable<DTProductWarehouseSettings> productWarehouseSettings)
        {
            var productWarehouseSettingsById = productWarehouseSettings.ToDictionary(x => (x.ProductId, x.WarehouseId));
            // While any docket is still Unpicked, allocations that already have a PickedDateTime
            // are dropped so only outstanding picks show. Once every docket is past Unpicked, all
            // allocations are kept.
            var allDocketsPicked = _docketsById.Values.All(d => d.Status > DocketStatus.Unpicked);
            // Allocations are merged by licence plate and units of measure, even across dockets.
            // Docket, bin, product and Id come from the first allocation in each group.
            _pickJobs = pickAllocations
                .Where(a => allDocketsPicked || !a.allocation.PickedDateTime.HasValue)
                .GroupBy(a => new {
                    a.allocation.LicensePlateId,
                    a.allocation.LicensePlateNumber,
                    a.allocation.PickPutProductUomId,
                    a.allocation.HandlingProductUomId,
                    a.allocation.MeasureUomId
                })
                .Select(allocationGroup =>
                {
                    var first = allocationGroup.First();
                    var pa = first.allocation;
                    var productWarehouseSetting = productWarehouseSettingsById[(pa.ProductId, pa.WarehouseId)];
                    // For example, allocations of 4 and 6 base units on the same licence plate and
                    // units become one job with BaseQuantity 10 and two Allocations entries.
                    var baseQuantity = allocationGroup.Sum(x => x.allocation.AllocatedBaseQuantity);
                    var quantitySummary = HelperFunctions.GetQuantitySummary(baseQuantity, pa.PickPutProductUomId, pa.HandlingProductUomId, pa.MeasureUomId, pa.PickPutProductUomBaseConversion, pa.HandlingProductUomBaseConversion, pa.MeasureUomBaseConversion, pa.PickPutProductUomName, pa.HandlingProductUomName, pa.MeasureUomName);

                    // Allocations keeps every grouped allocation with its docket item and docket,
                    // because picking and substitution act on all of them. AnyPartPicks is set if
                    // any allocation was part picked.
                    return new UIPickJob
                    {
                        Id = pa.AllocationId,
                        LicensePlateId = allocationGroup.Key.LicensePlateId,
                        LicensePlateNumber = allocationGroup.Key.LicensePlateNumber,
                        DocketId = first.docketId,
                        DocketNumber = _docketsById[first.docketId].Number,
                        StorageBinId = pa.StorageBinId,
                        StorageBinFullName = pa.StorageBinFullName,
                        StorageBinFullOrder = pa.StorageBinFullOrder,
                        StorageBinFullOrderV2 = pa.StorageBinFullOrderV2,
                        BaseQuantity = baseQuantity,
                        PickPutQuantity = HelperFunctions.GetPickPutQuantity(baseQuantity, pa.MeasureUomBaseConversion, pa.PickPutProductUomBaseConversion),
                        QuantitySummary = quantitySummary,
                        ProductId = pa.ProductId,
                        ProductCode = pa.ProductCode,
                        ProductDescription = pa.ProductDescription,
                        ProductAttribute = pa.ProductAttribute,
                        ProductGtin8 = pa.ProductGtin8,
                        ProductGtin13 = pa.ProductGtin13,
                        ProductGtin14 = pa.ProductGtin14,
                        DangerousGoodsUNCodeId = pa.DangerousGoodsUNCodeId,
                        DangerousGoodsUNCode = pa.DangerousGoodsUNCode,
                        Batch = pa.Batch,
                        Serial = pa.Serial,
                        Sscc = pa.Sscc,
                        ThirdPartyReference = pa.ThirdPartyReference,
                        DateRequirement = pa.DateRequirement,
                        StockQuarantined = pa.StockQuarantined,
                        LocationQuarantined = pa.StorageBinQuarantined,
                        PickInstructions = pa.PickInstructions,
                        CustomPickWorkflow = productWarehouseSetting.EnableCustomPickFlows,
                        AutoConfirmFullPicks = productWarehouseSetting.AutoConfirmFullPicks,
                        SerialNumberType = pa.SerialNumberType,
                        Allocations = allocationGroup.Select(x => new UIPickJobAllocation { AllocationId = x.allocation.AllocationId, DocketItemId = x.allocation.AllocationFromId, DocketId = x.docketId }).ToArray(),
                        AnyPartPicks = allocationGroup.Any(a => a.allocation.PartPicked),
                    };
                }).ToList();
        }
        #endregion PickDocket

        #region Query Pick Job Details
        /// <summary>
        /// RTT is response time minus start, OTA is RTT minus server time, and Controller is server
        /// time minus query time. For example, 900 ms RTT with 600 ms server and 250 ms query logs
        /// OTA 300 ms and Controller 350 ms.
        /// </summary>
        private void SendQueryDocketDetailsPerformance(string function, DateTime taskStart, DateTime responseTime, double queryTime, double serverTime)
        {
            double roundTrip = responseTime.Subtract(taskStart).TotalMilliseconds;
            double ota = roundTrip - serverTime;
            string performanceMessage = $"RTT:{roundTrip:0,0}ms / Server:{serverTime:0,0}ms / Query:{queryTime:0,0}ms / OTA:{ota:0,0}ms / Controller:{(serverTime - queryTime):0,0}ms";

            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation(performanceMessage, true);
        }

        /// <summary>
        /// Used as the OK handler of info dialogs so scanning resumes once the message is
        /// dismissed.
        /// </summary>
        void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        /// <summary>
        /// Used after a failed docket query, so dismissing the error leaves the screen without an
        /// error message of its own.
        /// </summary>
        void HandleQueryDocketExcetionOkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            GoBack(null);
        }

        /// <summary>
        /// Clears list selection and the picking dialog before HandleQueryException reports the
        /// error; its dialog's OK goes back.
        /// </summary>
        void HandleQueryDocketException(Exception ex)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error, false);
            _listAdapter.ResetSelectedItems();
            DismissPickDialog();

            string function = $"PickDocketActivity.QueryJobDetails [{_docketNumbersCsv}]";
            HelperFunctions.HandleQueryException(ex, function, HandleQueryDocketExcetionOkDialogButtonClick, this);
        }

        /// <summary>
        /// Sets _docketLoaded so scans are accepted. Jobs are grouped by bin. The bin of the last
        /// pick sorts first, because true ranks before false in a descending order. The rest follow
        /// the bin order field for the API version.
        /// </summary>
        private void DisplayPickJobs()
        {
            _docketLoaded = true;
            var grouped = _pickJobs.GroupBy(pj => pj.StorageBinId)
                .OrderByDescending(g => g.Key == _lastPickJobStorageBinId);
            if (Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion23_23_1))
            {
                grouped = grouped.ThenBy(g => g.First().StorageBinFullOrderV2);
            }
            else
            {
                grouped = grouped.ThenBy(g => g.First().StorageBinFullOrder);
            }

            var groupedPickJobs = grouped.Select(locationGroup =>
            {
                return new UIPickJobsByLocation
                {
                    StorageBinFullName = locationGroup.First().StorageBinFullName,
                    PickJobs = locationGroup.ToList()
                };
            }).ToList();

            // The count is of pick jobs, that is merged allocation groups, not of single
            // allocations.
            _queryResults.Text = $"Picks: {_pickJobs.Count()}";
            _listAdapter.SwapList(groupedPickJobs);

            // Groups are expanded so every job is visible without tapping the bin headers.
            _listAdapter.ExpandAllGroups();
            _detailsList.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Removes the entry field and turns the scanner off as well as showing the error, so no
        /// further scans can be made on this screen.
        /// </summary>
        public void DisplayDocketError(string errMsg)
        {
            _barcodeEntry.Visibility = ViewStates.Gone;
            _clearButton.Visibility = ViewStates.Gone;
            _topSeparator.Visibility = ViewStates.Gone;
            DisableScanner();
            ShowErrorResponse(errMsg);
        }
        #endregion Query Pick Job Details

        #region Scanner Methods

        private void OnScanButtonTouch(object sender, View.TouchEventArgs e)
        {
            // Down only shows the button pressed; the camera scanner opens on Up, so one tap opens
            // it once.
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    _scanButton.Pressed = true;
                    break;

                case MotionEventActions.Up:
                    RunZXingScanner();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// With a built-in scanner the hardware is turned off; otherwise the scan button is
        /// disabled. Both paths clear _wasEnabled so OnResume leaves the scanner off.
        /// </summary>
        private void DisableScanner()
        {
            if (!HelperFunctions.IsScanningAllowed) return;

            if (HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.DisableScannerAsync("PickDocketActivity.DisableScanner");
            }
            else
            {
                _scanButton.Enabled = false;
            }
            _wasEnabled = false;
        }

        private void EnableScanner()
        {
            if (!HelperFunctions.IsScanningAllowed) return;

            _wasEnabled = true;
            if (HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.EnableScannerAsync("PickDocketActivity.EnableScanner", this, _barcodeEntry);
            }
            else
            {
                _scanButton.Enabled = true;
            }
        }

        /// <summary>
        /// async void, so errors after the await are not caught here; a null result from the camera
        /// scan is ignored.
        /// </summary>
        private async void RunZXingScanner()
        {
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();

            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions
            {
            };

            var result = await scanner.Scan(options);

            if (result != null)
            {
                string barcode = result.Text;
                ProcessScannedBarcode(barcode);
            }
        }

        /// <summary>
        /// Shared entry point for hardware scans, keyboard entry, the camera and child-screen
        /// results. Scans before the first load are dropped. The work runs on the UI thread, and
        /// any exception is logged and shown with an OK that re-enables the scanner.
        /// </summary>
        private void ProcessScannedBarcode(string barcode)
        {
            if (!_docketLoaded)
                return;

            IdleLogoutMonitor.Instance.ResetAlarm();

            RunOnUiThread(async () =>
            {
                try
                {
                    HideSoftInput();
                    // The entry shows the scanned value during the search and is cleared only
                    // after a search finishes without throwing.
                    _barcodeEntry.Text = barcode;
                    ClearStockList();
                    _barcodeEntry.Hint = "Scan Item";
                    HideResponseFields();

                    RestServiceFunctions rest = new RestServiceFunctions();
                    rest.LogInformation("Pick Docket Scan - Dkt#:" + _docketNumbersCsv + " - Barcode Scanned:[" + barcode + "]", true);

                    if (string.IsNullOrWhiteSpace(barcode))
                    {
                        Toast.MakeText(this, "No data could be found in the scanned barcode", ToastLength.Long).Show();
                    }
                    else
                    {
                        await SearchForScannedBarcodeAsync(barcode);
                        _barcodeEntry.Text = "";
                    }
                }
                catch (Exception ex)
                {
                    HandleProcessScannedBarcodeException(ex);
                }
                return;
            });
        }

        /// <summary>
        /// Clears and drops the stock list shared on the Database singleton, left there by a
        /// previous licence plate selection.
        /// </summary>
        private void ClearStockList()
        {
            if (_database.StockList != null)
            {
                _database.StockList.Clear();
                _database.StockList = null;
            }
        }

        private void HandleProcessScannedBarcodeException(Exception ex)
        {
            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogError(ex, "PickDocketActivity.ProcessScannedBarcode.RunOnUiThread");
            HelperFunctions.ShowInfoDialog(this, "App Exception", ex.Message, OkDialogButtonClick);
        }

        /// <summary>
        /// Resets the selection, then marks each job in the scanned bin as preferred. The scanner
        /// is enabled before the empty check, so scanning continues whether or not the bin has
        /// picks.
        /// </summary>
        private void HandleLocationScanned(List<UIPickJob> filterByLocationList, string barcode, Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTStockSearchStorageBin storageBin, bool allowDoubleLocationScanToConfirm)
        {
            _listAdapter.ResetSelectedItems();
            foreach (var pickJob in filterByLocationList)
            {
                pickJob.IsPreferred = true;
            }
            _listAdapter.NotifyDataSetChanged();

            EnableScanner();
            if (!filterByLocationList.Any())
            {
                ShowErrorResponse("There are no picks in Location '" + storageBin.FullName + "'");
                return;
            }
            else
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                rest.LogInformation("Pick Docket Scan - Dkt#:" + _docketNumbersCsv + " - Barcode Scanned:[" + barcode + "] " + string.Format("- {0} Location '{1}' Items selected", filterByLocationList.Count, storageBin.FullName), true);
                ShowSuccessMessage($"Location '{storageBin.FullName}' scanned");
                // When the storage type allows it, the hint tells the user that scanning the same
                // location again picks the preferred job; SearchForScannedBarcodeAsync checks
                // IsPreferred for that.
                if (allowDoubleLocationScanToConfirm)
                {
                    _barcodeEntry.Hint = "Scan Item or Same Location";
                }
            }
        }

        private async Task SearchForScannedBarcodeAsync(string barcode)
        {
            // Cleared first so a failed or ambiguous scan cannot fall through to the job picked by
            // an earlier scan.
            _scannedPickJob = null;

            GS1128BarcodeParser gs1 = new GS1128BarcodeParser(barcode);
            RestServiceFunctions rest = new RestServiceFunctions();

            var stockSearchResult = await HelperFunctions.SearchStockAsync(_stockApiService, barcode, gs1);
            if (!stockSearchResult.HasSucceeded)
            {
                HandleErrorMessage($"Stock search failed: {string.Join(Environment.NewLine, stockSearchResult.Errors)}", barcode, "SearchForScannedBarcodeAsync");
                return;
            }

            bool handled = false;
            // Candidates are the loaded pick jobs whose licence plate appears in the stock search;
            // the list is also published on the Database singleton.
            var searchResultLicensePlateIds = stockSearchResult.Value.Stock.Select(s => s.LicensePlateId).ToHashSet();
            var filteredPickJobs = _pickJobs.Where(p => searchResultLicensePlateIds.Contains(p.LicensePlateId)).ToList();
            Database.Instance.PossiblePickJobs = filteredPickJobs;

            // For a product match, the first true case wins. A required unique reference is an
            // error. A GTIN with SSCC allowed opens the GS1-128 screen. A legacy label without
            // SSCC is looked up. One candidate is selected. Other candidates or a valid GTIN open
            // the location screen.
            if (stockSearchResult.Value.MatchedProducts.Any())
            {
                var productIds = stockSearchResult.Value.MatchedProducts.Select(p => p.Id).ToHashSet();
                var matchedProducts = productIds.Select(id => _productSettingsById.GetValueOrDefault(id)).Where(ps => ps != null);

                // SSCC counts as allowed when the docket of any candidate job enables it; with no
                // candidates it is false.
                bool allowSscc = filteredPickJobs.Any(pj => _docketsById[pj.DocketId].EnableSscc);

                if (matchedProducts.Any(ps => ps.ForceUniqueReferenceScanningOnPick))
                {
                    HandleErrorMessage("A unique reference must be scanned for this product.", barcode, "SearchForScannedBarcodeAsync");
                    handled = true;
                }
                else if (gs1.HasGTIN && allowSscc)
                {
                    ShowGS1128Scanning(gs1, barcode);
                    handled = true;
                }
                else if (!allowSscc && gs1.IsValidLegacyLabel())
                {
                    await FindLegacyLabelLicensePlateAsync(gs1, barcode);
                    handled = true;
                }
                else if (filteredPickJobs.Count == 1)
                {
                    _scannedPickJob = filteredPickJobs.First();
                    rest.LogInformation("Pick Docket Scan - Dkt#:" + _docketNumbersCsv + " - Barcode Scanned:[" + barcode + "] - LP Selected:" + _scannedPickJob.LicensePlateNumber, false);
                    _listAdapter.SetSelectedItem(_scannedPickJob, true);
                }
                else if (filteredPickJobs.Any() || IsValidGTIN(barcode))
                {
                    ShowLocationRequest(barcode);
                    handled = true;
                }
            }
            else if (stockSearchResult.Value.MatchedStorageBins.Count() == 1)
            {
                var storageBin = stockSearchResult.Value.MatchedStorageBins.Single();
                var storageType = _storageTypes?.SingleOrDefault(st => st.Id == storageBin.StorageTypeId);
                var pickJobsMatchedByStorageBin = _pickJobs.Where(x => x.StorageBinId == storageBin.Id).ToList();
                var pickJobWithMatchingPreferredLocation = pickJobsMatchedByStorageBin.FirstOrDefault(x => x.IsPreferred);
                var allowDoubleLocationScanToConfirm = storageType?.AllowDoubleLocationScanToConfirm ?? false;

                if (allowDoubleLocationScanToConfirm && pickJobWithMatchingPreferredLocation != null)
                {
                    _scannedPickJob = pickJobWithMatchingPreferredLocation;
                }
                else
                {
                    HandleLocationScanned(pickJobsMatchedByStorageBin, barcode, storageBin, allowDoubleLocationScanToConfirm);
                    handled = true;
                }
            }
            else if (stockSearchResult.Value.MatchedConsolidations.Count() == 1 && stockSearchResult.Value.Stock.Count() > 1)
            {
                var cd = stockSearchResult.Value.MatchedConsolidations.Single();
                HandleErrorMessage($"Consolidation {cd.Number} has more than one child LPN. Please scan a child LPN.", barcode, "SearchForScannedBarcodeAsync");
                handled = true;
            }
            else if (filteredPickJobs.Count == 1)
            {
                _scannedPickJob = filteredPickJobs.First();
            }
            else if (filteredPickJobs.Count > 1)
            {
                HandleErrorMessage("Multiple LPs found for scanned barcode", barcode, "SearchForScannedBarcodeAsync");
                handled = true;
            }

            if (handled)
            {
                return;
            }

            // The custom workflow needs the scanned stock line for the selected job's licence
            // plate; without it, the normal pick paths below are used.
            var matchingLpn = stockSearchResult.Value.Stock.FirstOrDefault(s => s.LicensePlateId == _scannedPickJob?.LicensePlateId);
            if ((_scannedPickJob?.CustomPickWorkflow ?? false) && matchingLpn != null)
            {
                // Relocation is required when the job spans more than one docket item, the plate
                // holds more than the job needs, or full picks are not auto-confirmed. For
                // example, a 10-unit job on a 12-unit plate always relocates.
                if (_scannedPickJob.Allocations.GroupBy(a => a.DocketItemId).Count() > 1 || matchingLpn.BaseQuantity > _scannedPickJob.BaseQuantity || !_scannedPickJob.AutoConfirmFullPicks)
                {
                    OpenCustomPickRelocate();
                    return;
                }
            }

            // GTIN-per-quantity dockets go through GTIN scanning first. Outwards-serial jobs with
            // no serial go to serial capture. Any other selected job is picked at once.
            if (_scannedPickJob != null && _docketsById[_scannedPickJob.DocketId].RequiresGtinPerQty)
            {
                CheckScanGTIN(barcode);
            }
            else if ((_scannedPickJob?.SerialNumberType == SerialNumberType.Outwards) && string.IsNullOrEmpty(_scannedPickJob.Serial))
            {
                EnableScanner();
                var intent = new Intent(this, typeof(OutwardsSerialCaptureListActivity));
                OutwardsSerialCaptureListActivity.PutIntentData(intent, _scannedPickJob.DocketId, _scannedPickJob, false,
                    0, null, null);
                Parent.StartActivityForResult(intent, 10);
            }
            else if (_scannedPickJob != null)
            {
                QueryBarcodeScan(_scannedPickJob.LicensePlateNumber);
            }
            else
            {
                // FirstOrDefault yields 0 when the search found no stock, and the > 0 check then
                // blocks auto substitution.
                var availableLicensePlateId = searchResultLicensePlateIds.FirstOrDefault();
                if (_allowAutomaticSubstitution && availableLicensePlateId > 0)
                {
                    await AutoSubstituteAsync(availableLicensePlateId, barcode);
                }
                else
                {
                    HandleErrorMessage("No LP found for scanned barcode", barcode, "SearchForScannedBarcodeAsync");
                }
            }
        }

        /// <summary>
        /// Tries each loaded docket in turn and stops at the first that accepts the plate. Jobs are
        /// then reloaded, and the search reruns with the plate number, which now matches one job.
        /// lastError survives only when every docket refused.
        /// </summary>
        private async Task AutoSubstituteAsync(int licensePlateId, string barcode)
        {
            string lastError = string.Empty;
            foreach (var docket in _docketsById.Values)
            {
                var result = await _pickDocketApiService.AutoSubstitutePickDocketAsync(docket.Id, licensePlateId);
                if (result.HasSucceeded)
                {
                    lastError = string.Empty;
                    var updateErrorMessage = await UpdatePickJobsAsync();
                    var pickJob = _pickJobs.First(pj => pj.LicensePlateId == licensePlateId);
                    ShowSuccessMessage($"Automatic substitution performed. Picking [{pickJob.LicensePlateNumber}]");
                    await SearchForScannedBarcodeAsync(pickJob.LicensePlateNumber);
                    break;
                }
                else
                {
                    lastError = $"Substitute failed: " + string.Join(Environment.NewLine, result.Errors);
                }
            }

            if (!string.IsNullOrWhiteSpace(lastError))
            {
                HandleErrorMessage(lastError, barcode, nameof(AutoSubstituteAsync));
            }
        }

        /// <summary>
        /// Repeats the stock search under a picking dialog with the scanner off. Exceptions go
        /// through HandleSendMessageException, which removes dialogs and the retained fragment.
        /// </summary>
        private async Task FindLegacyLabelLicensePlateAsync(GS1128BarcodeParser gs1, string barcode)
        {
            try
            {
                DebugLogWriter.Instance.WritePickDocketLog(string.Format("FindLegacyLabelLicensePlate - Dkt#:{0} - Gtin:{1} - PCode:{2} - Batch:{3} - Serial:{4}", _docketNumbersCsv, gs1.GTIN, gs1.ProductCode, gs1.BatchNumber, gs1.SerialNumber));
                ShowPickingDialog("Matching Legacy Label");
                DisableScanner();

                var stockSearchResult = await HelperFunctions.SearchStockAsync(_stockApiService, barcode, gs1);

                await HandleLegacyLabelScanResponseAsync(stockSearchResult, barcode, gs1);
            }
            catch (Exception ex)
            {
                HandleSendMessageException(ex, "FindLegacyLabelLicensePlate", barcode);
            }
        }

        private async Task HandleLegacyLabelScanResponseAsync(Obdero.Client.Infrastructure.Wrapper.IResult<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTStockSearchResult> stockSearchResult, string barcode, GS1128BarcodeParser gs1)
        {
            DismissPickDialog();
            // The message names the GTIN when the label has one, otherwise the product code,
            // followed by batch and serial.
            var identifyingInformation = !string.IsNullOrWhiteSpace(gs1.GTIN) ? $"GTIN:{gs1.GTIN}" : $"PCode:{gs1.ProductCode}";
            var identifyingMessage = $"{identifyingInformation}{Environment.NewLine}Batch:{gs1.BatchNumber}{Environment.NewLine}Serial:{gs1.SerialNumber}";

            if (!stockSearchResult.HasSucceeded)
            {
                var errorMessage = string.Join(Environment.NewLine, new[] { "Stock search failed." }.Concat(stockSearchResult.Errors));
                HandleErrorMessage(errorMessage, barcode, "FindLegacyLabelLicensePlate");
            }
            else if (!stockSearchResult.Value?.Stock?.Any() ?? true)
            {
                var errorMessage = $"No matching Stock found for scanned label.{Environment.NewLine}{identifyingMessage}";
                HandleErrorMessage(errorMessage, barcode, "FindLegacyLabelLicensePlate");
            }
            else if (stockSearchResult.Value.Stock.Count() > 1)
            {
                await HandleMultipleStockMatchesAsync(stockSearchResult.Value.Stock, barcode, "FindLegacyLabelLicensePlate");
            }
            else
            {
                //select license plate
                await SearchForScannedBarcodeAsync(stockSearchResult.Value.Stock.Single().LicensePlateNumber);
            }
        }

        /// <summary>
        /// Detailed stock on hand is requested only for the current warehouse and the matched
        /// plates. The choice comes back through the SelectLicence result, which re-scans the
        /// chosen plate.
        /// </summary>
        private async Task HandleMultipleStockMatchesAsync(IEnumerable<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTStockSearchStock> stock, string barcode, string function)
        {
            var detailedStockResult = await _stockApiService.GetDetailedStockOnHandAsync(new[] { Database.Instance.WarehouseId }, stock.Select(x => x.LicensePlateId));
            if (detailedStockResult.HasSucceeded)
            {
                // Display select stock UI
                List<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand> availableStock = detailedStockResult.Value.DetailedStockOnHand.ToList();
                ShowSelectLicensePlate(availableStock);
            }
            else
            {
                var errorMessage = string.Join(Environment.NewLine, new[] { "Detailed stock lookup failed." }.Concat(detailedStockResult.Errors));
                HandleErrorMessage(errorMessage, barcode, function);
            }
        }

        /// <summary>
        /// Rejects any letter, then accepts only lengths 8, 13 and 14 for the check-digit test, so
        /// a 12-digit code is never valid here.
        /// </summary>
        bool IsValidGTIN(string gtin)
        {
            if (gtin.Any(f => char.IsLetter(f)))
                return false;

            if (gtin.Length == 8 || gtin.Length >= 13 && gtin.Length <= 14)
                return GTINCheckDigitValidate(gtin);

            return false;

        }

        /// <summary>
        /// Compares the last character with the digit computed from the rest. A non-digit that is
        /// not a letter makes int.Parse throw, which is caught and counts as invalid.
        /// </summary>
        bool GTINCheckDigitValidate(string gtin)
        {
            try
            {
                if (gtin.Length > 1)
                {
                    int checkDigit = Int32.Parse(gtin.Substring(gtin.Length - 1, 1));

                    return (GetSSCCGTINCheckDigit(gtin.Substring(0, gtin.Length - 1)) == checkDigit);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Weights the digits 3, 1, 3, … starting from the rightmost. For example, 9638507 reversed
        /// gives 7×3+0+5×3+8+3×3+6+9×3 = 86, so the check digit is 10 − 6 = 4.
        /// </summary>
        int GetSSCCGTINCheckDigit(string gtin)
        {
            var sum = 0;
            var multiplier = false;
            foreach (int i in gtin.Reverse().Select(i => int.Parse(i.ToString())))
            {
                sum += i * (multiplier ? 1 : 3);
                multiplier = !multiplier;
            }

            // When the sum is a multiple of 10, 10 − 0 would be 10, so that case returns 0
            // instead.
            return 10 - sum % 10 == 10 ? 0 : 10 - sum % 10;
        }

        private void ShowGS1128Scanning(GS1128BarcodeParser parser, string barcode)
        {
            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation("Pick Docket Scan - Dkt#:" + _docketNumbersCsv + " - Barcode Scanned:[" + barcode + "] - Has GTIN", true);
            // The parsed AI values are handed to the next screen through the Database singleton.
            // Its result arrives as the GS1128Barcode case with an SSCC extra.
            _database.AiValues = parser.AiValues;
            var intent = GS1128BarcodeActivity.CreateIntent(this, _docketNumbers);
            Parent.StartActivityForResult(intent, (int)ActivityRequestCode.GS1128Barcode);
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
        }

        private void ShowLocationRequest(string barcode)
        {
            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation("Pick Docket Scan - Dkt#:" + _docketNumbersCsv + " - Barcode Scanned:[" + barcode + "] - Show Pick Location Scan", true);

            // The location screen's choice comes back through Database.SelectedPickJob in the
            // PickByLocation result case.
            var intent = PickLocationActivity.CreateIntent(this, barcode, _docketNumbers);
            Parent.StartActivityForResult(intent, (int)ActivityRequestCode.PickByLocation);
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
        }

        private void CheckScanGTIN(string barcode)
        {
            // A job with no product code, no description and zero quantity is picked directly, as
            // is one with no GTIN of any length.
            if (string.IsNullOrWhiteSpace(_scannedPickJob.ProductCode) && string.IsNullOrWhiteSpace(_scannedPickJob.ProductDescription)
                && _scannedPickJob.BaseQuantity == 0)
            {
                QueryBarcodeScan(barcode);
                return;
            }

            if (string.IsNullOrWhiteSpace(_scannedPickJob.ProductGtin8) && string.IsNullOrWhiteSpace(_scannedPickJob.ProductGtin13)
                && string.IsNullOrWhiteSpace(_scannedPickJob.ProductGtin14))
            {
                QueryBarcodeScan(barcode);
                return;
            }

            var docket = _docketsById[_scannedPickJob.DocketId];
            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation("Pick Docket Scan - Dkt#:" + docket.Number + " - Barcode Scanned:[" + barcode + "] - Scan GTIN's", true);

            _database.SelectedPickJob = _scannedPickJob;
            var intent = new Intent(this, typeof(ScanGtinActivity));

            // Part-picked jobs ask for the whole pick-put quantity rounded down, for example 3 for
            // 3.7. Others ask for a single GTIN scan. A successful result picks the job through
            // the ScanGtinForPick case.
            var pickPutQuantity = _scannedPickJob.AnyPartPicks ? (int)Math.Floor(_scannedPickJob.PickPutQuantity) : 1;
            ScanGtinActivity.PutIntentData(intent, docket.Number, pickPutQuantity);

            Parent.StartActivityForResult(intent, (int)ActivityRequestCode.ScanGtinForPick);
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
        }

        /// <summary>
        /// The barcode only labels the dialog and log line when no job is selected; the pick itself
        /// is made on _scannedPickJob.
        /// </summary>
        private void QueryBarcodeScan(string barcode)
        {
            DebugLogWriter.Instance.WritePickDocketLog("SendPickProductScan - " + string.Format("Dkt#:{0} - Barcode:{1}", _docketNumbersCsv, barcode));
            string description = _scannedPickJob != null ? _scannedPickJob.ProductDescription : barcode;
            ShowPickingDialog(description);
            DisableScanner();
            if (!_isPaused)
            {
                MarkPickJobsAsPickedInRetainedFragment();
            }
            else
            {
                _isPickQueued = true;
            }
        }

        /// <summary>
        /// The fragment is added once under its tag and reused. It is given this activity along
        /// with the job so the results can come back here.
        /// </summary>
        private void MarkPickJobsAsPickedInRetainedFragment()
        {
            if (_retainedQueryPick == null)
            {
                _retainedQueryPick = new QueryPickRetainedFragment();
                var fragmentManager = FragmentManager;
                fragmentManager.BeginTransaction().Add(_retainedQueryPick, "QueryPickRetainedFragment").Commit();

                DebugLogWriter.Instance.WritePickDocketLog("QueryPickRetainedFragment.COMMIT");
            }

            _retainedQueryPick.MarkPickJobAsPickedAsync(_scannedPickJob, this);
        }

        /// <summary>
        /// On success the last bin is remembered and jobs reloaded. No remaining jobs means the
        /// dockets are complete; otherwise a success banner shows. Whatever the outcome, the
        /// fragment is removed, the dialog closed and the scanner re-enabled.
        /// </summary>
        public async Task HandlePickResultsAsync(IEnumerable<IResult> results, UIPickJob pickJob)
        {
            _listAdapter.ResetSelectedItems();
            IEnumerable<string> errors = Enumerable.Empty<string>();
            if (results.All(x => x.HasSucceeded))
            {
                _lastPickJobStorageBinId = pickJob?.StorageBinId;
                string errorMessage = await UpdatePickJobsAsync();
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    var docketCompleted = !_pickJobs.Any();

                    if (docketCompleted)
                    {
                        HandleDocketPicked(pickJob.LicensePlateNumber, nameof(HandlePickResultsAsync));
                    }
                    else
                    {
                        HandleSuccessfulPick(pickJob, nameof(HandlePickResultsAsync));
                    }
                }
                else
                {
                    errors = new[] { errorMessage };
                }
            }
            else
            {
                // Only the failed results' errors are reported, under a "Failed to confirm Pick."
                // header.
                errors = results.Where(x => !x.HasSucceeded).SelectMany(x => x.Errors).Prepend("Failed to confirm Pick.");
            }

            if (errors.Any())
            {
                var errMsg = string.Join(Environment.NewLine, errors);
                HandleErrorMessage(errMsg, pickJob.LicensePlateNumber, nameof(HandlePickResultsAsync));
            }

            RemoveRetainedFragments();
            DismissPickDialog();
            EnableScanner();
        }

        /// <summary>
        /// Failures while removing the fragment are recorded with App Center Crashes instead of
        /// being thrown.
        /// </summary>
        private void RemoveRetainedFragments()
        {
            try
            {
                if (_retainedQueryPick != null)
                {
                    var fragmentManager = FragmentManager;
                    fragmentManager.BeginTransaction().Remove(_retainedQueryPick).Commit();
                    _retainedQueryPick = null;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Public so other code can end a pick attempt and restore scanning without going through
        /// HandlePickResultsAsync.
        /// </summary>
        public void ClearDialogAndEnableScannerExternally()
        {
            RemoveRetainedFragments();
            DismissPickDialog();
            EnableScanner();
        }

        /// <summary>
        /// Clears both dialogs, the list selection and the retained fragment before
        /// HandleQueryException reports the error; its OK re-enables the scanner.
        /// </summary>
        public void HandleSendMessageException(Exception ex, string function, string licensePlate)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error, false);
            _listAdapter.ResetSelectedItems();
            RemoveRetainedFragments();
            DismissPickDialog();
            DismissSeachDialog();

            function = $"PickDocketActivity.{function} [{licensePlate}]";
            HelperFunctions.HandleQueryException(ex, function, OkDialogButtonClick, this);
        }
        #endregion Scanner Methods

        #region Response
        /// <summary>
        /// Clears the local selections and the stock, stock selection and pick job selection on the
        /// Database singleton, so a later child screen cannot see stale choices.
        /// </summary>
        private void ClearMemoryData()
        {
            _scannedStock = null;
            _scannedPickJob = null;
            if (_database.StockList != null)
            {
                _database.StockList.Clear();
                _database.StockList = null;
            }
            _database.SelectedStock = null;
            _database.SelectedPickJob = null;
        }

        /// <summary>
        /// Re-anchors the query results below the instructions block, because the response text
        /// they would otherwise sit under is now gone.
        /// </summary>
        private void HideResponseFields()
        {
            _responseText.Text = "";
            _responseText.Visibility = ViewStates.Gone;
            _responseImage.Visibility = ViewStates.Gone;
            var layoutParams = (RelativeLayout.LayoutParams)_queryResults.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _instructionsLayout.Id);
        }

        /// <summary>
        /// The instructions block is made Invisible rather than Gone, so it keeps its space below
        /// the error text.
        /// </summary>
        private void ShowErrorResponse(string description)
        {
            PlaySound.PlayNotification(this, Resource.Raw.error, false);
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImageId = Resource.Drawable.cross;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.red;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
            _responseText.Text = description;

            var layoutParams = (RelativeLayout.LayoutParams)_instructionsLayout.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _responseText.Id);
            _instructionsLayout.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Closes the picking dialog and clears selections before showing the error, then
        /// re-enables the scanner so the next scan can start.
        /// </summary>
        private void HandleErrorMessage(string errMsg, string barcode, string function)
        {
            DismissPickDialog();
            _listAdapter.ResetSelectedItems();
            string messageString = $"Dkt#:{_docketNumbersCsv} - LP:{barcode}";

            messageString += " - RESPONSE.ERR:" + errMsg;
            DebugLogWriter.Instance.WritePickDocketLog($"{function} - {messageString}");
            ShowErrorResponse(errMsg.Trim());
            ClearMemoryData();
            EnableScanner();
        }

        /// <summary>
        /// Scrolls to the top, where DisplayPickJobs has just placed the bin of this pick.
        /// </summary>
        private void HandleSuccessfulPick(UIPickJob pickJob, string function)
        {
            DismissPickDialog();
            PlaySound.PlayNotification(this, Resource.Raw.success, false);
            string messageString = $"Dkt#:{_docketsById[pickJob.DocketId].Number} - LP:{pickJob.LicensePlateNumber}";
            messageString += " - SUCCESSFUL";
            DebugLogWriter.Instance.WritePickDocketLog($"{function} - {messageString}");

            ShowSuccessMessage($"Pick [{pickJob.LicensePlateNumber}] ({pickJob.QuantitySummary}) SUCCESSFUL");
            _detailsList.SmoothScrollToPosition(0);

            ClearMemoryData();
        }

        private void ShowSuccessMessage(string message)
        {
            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImageId = Resource.Drawable.tickGreen;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.Black;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
            _responseText.Text = message;
            var layoutParams = (RelativeLayout.LayoutParams)_instructionsLayout.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _responseText.Id);
        }

        /// <summary>
        /// Hides the list, scanning controls and separators, and shows a completion banner that
        /// says Picked or Confirmed depending on the debtor setting. The services prompt appears
        /// only when both the entity setting and the intent allow it; otherwise the home-screen
        /// timer starts.
        /// </summary>
        private void HandleDocketPicked(string barcode, string function)
        {
            DismissPickDialog();
            PlaySound.PlayNotification(this, Resource.Raw.completed, false);
            string messageString = string.Format($"Dkt#:{_docketNumbersCsv} - LP:{barcode}");

            messageString += " - COMPLETED";
            DebugLogWriter.Instance.WritePickDocketLog($"{function} - {messageString}");

            _responseImage.Visibility = ViewStates.Visible;
            _responseText.Visibility = ViewStates.Visible;
            _responseImageId = Resource.Drawable.tickGreen;
            _responseImage.SetImageResource(_responseImageId);
            _responseTextColorId = Resource.Color.Black;
            HelperFunctions.SetTextColor(_responseText, _responseTextColorId);
            _responseText.Text = "All allocated Items " + (_pickedStatusEnabled ? "Picked" : "Confirmed");

            var layoutParams = (RelativeLayout.LayoutParams)_instructionsLayout.LayoutParameters;
            layoutParams.AddRule(LayoutRules.Below, _responseText.Id);
            _queryResults.Visibility = ViewStates.Invisible;
            _detailsList.Visibility = ViewStates.Invisible;
            _topSeparator.Visibility = ViewStates.Invisible;
            FindViewById<View>(Resource.Id.bottom_separator).Visibility = ViewStates.Invisible;
            _scanButton.Visibility = ViewStates.Invisible;

            if (Database.Instance.EntityLevelWmsSettings.PromptForServiceChargesOnDocketConfirm && _allowPromptForServices)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Service Charges");
                alert.SetMessage("Do you want to apply Services to this Docket");
                alert.SetNegativeButton("No", (senderALert, args) => { ReturnToHomeScreen(); });
                alert.SetPositiveButton("Yes", (senderAlert, args) => { GoToServicesScreen(); });

                Dialog addServiceDialog = alert.Create();
                addServiceDialog.Show();
            }
            else
            {
                ReturnToHomeScreen();
            }
        }

        private void GoToServicesScreen()
        {
            ((PickDocketTabbedActivity)Parent).ShowServicesTab();
        }

        private void HideTabs()
        {
            ((PickDocketTabbedActivity)Parent).HideTabs();
        }

        /// <summary>
        /// Starts the one-shot timer; 5000 ms later TimerElapsed opens the home screen.
        /// </summary>
        private void ReturnToHomeScreen()
        {
            PlaySound.PlayNotification(this, Resource.Raw.completed, false);
            _timer.Enabled = true;
        }
        #endregion Response

        #region Timer Functions

        /// <summary>
        /// Runs on a timer thread. The timer is disposed before the home screen opens with NewTask
        /// and ClearTask, which clear the task's back stack before this activity finishes.
        /// </summary>
        void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Dispose();
            var intent = new Intent(this, typeof(HomeActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
            Finish();
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
        }
        #endregion Timer Functions

        #region Back

        public void BackWithError(string errMsg)
        {
            GoBack(errMsg);
        }

        /// <summary>
        /// base.OnBackPressed bypasses this class's override. With a message, going back waits for
        /// the dialog's OK, but the dockets are cleared straight away.
        /// </summary>
        private void GoBack(string errMsg)
        {
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                HelperFunctions.ShowInfoDialog(this, "Error", errMsg, (sender, e) =>
                {
                    base.OnBackPressed();
                });
            }
            else
            {
                base.OnBackPressed();
            }
            _docketsById = null;
        }
        #endregion Back

        /// <summary>
        /// Handles results only when they are Ok, keyed by request code. Any other result code
        /// clears the selection and re-enables the scanner on the UI thread.
        /// </summary>
        public async Task HandleActivityResultAsync(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Android.App.Result.Ok)
            {
                switch ((ActivityRequestCode)requestCode)
                {
                    case ActivityRequestCode.SelectLicence:
                        // The chosen stock is read from the Database singleton and its plate
                        // number processed as if it had been scanned.
                        _scannedStock = _database.SelectedStock;
                        ProcessScannedBarcode(_scannedStock.LicensePlate.Number);
                        break;
                    case ActivityRequestCode.ScanGtinForPick:
                        QueryBarcodeScan(_scannedPickJob.LicensePlateNumber);
                        break;
                    case ActivityRequestCode.GS1128Barcode:
                        string ssccBarcode = data.GetStringExtra("SSCC");
                        // The returned SSCC matches a job whose SSCC equals it either directly or
                        // with "00" in front.
                        _scannedPickJob = _pickJobs.Where(f => !String.IsNullOrEmpty(f.Sscc) && (("00" + f.Sscc == ssccBarcode) || (f.Sscc == ssccBarcode))).FirstOrDefault();
                        if (_scannedPickJob != null)
                        {
                            _listAdapter.SetSelectedItem(_scannedPickJob, true);
                        }
                        if (_scannedPickJob != null && _docketsById[_scannedPickJob.DocketId].RequiresGtinPerQty)
                        {
                            CheckScanGTIN(ssccBarcode);
                        }
                        else
                        {
                            QueryBarcodeScan(ssccBarcode);
                        }
                        break;
                    case ActivityRequestCode.AvailableSOH:
                        var intentData = AvailableStockOnHandActivity.GetIntentData(data);
                        await SubstituteLicensePlateAsync(intentData.LicensePlateId, intentData.LicensePlateNumber, intentData.SelectedSerial, true, null);
                        break;
                    case ActivityRequestCode.PickByLocation:
                        // The location screen stores its chosen job on the Database singleton; its
                        // plate number is then processed as a new scan.
                        _scannedPickJob = _database.SelectedPickJob;
                        ProcessScannedBarcode(_scannedPickJob.LicensePlateNumber);
                        break;
                    case ActivityRequestCode.CustomPickWorkflow:
                        await HandleCustomPickResponseAsync(data);
                        break;
                    case ActivityRequestCode.OutwardsSerialCapture:
                        // Ignores the result when no job is selected any more, since both branches
                        // act on _scannedPickJob.
                        if (_scannedPickJob == null) return;
                        var intentResult = OutwardsSerialCaptureListActivity.GetIntentData(data);
                        if (intentResult.SubstitutionActive)
                        {
                            await SubstituteLicensePlateAsync(intentResult.SelectedLicensePlateId, intentResult.SelectedLicensePlateNumber, null,
                                false, intentResult.CaptureSerialNumbers);
                        }
                        else
                        {
                            QueryBarcodeScan(_scannedPickJob.LicensePlateNumber);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                RunOnUiThread(() =>
                {
                    _listAdapter.ResetSelectedItems();
                    EnableScanner();
                });
            }
        }

        /// <summary>
        /// Replaces the selected job's licence plate on all its allocations, then searches the new
        /// plate. The finally block closes the dialog and enables the scanner on every path,
        /// including the serial-capture detour.
        /// </summary>
        async Task SubstituteLicensePlateAsync(int substituteLicensePlateId, string subsituteLicense, string subsituteSerial, bool tryForOutwardsSerial, IEnumerable<string> scannedSerials)
        {
            try
            {
                DebugLogWriter.Instance.WritePickDocketLog("SendAvailableSOHSubstituteQuery Dkt#:" + _docketsById[_scannedPickJob.DocketId].Number
                    + " - SelectedLicense:" + _scannedPickJob.LicensePlateNumber
                    + " - SubsLicense:" + subsituteLicense);

                ShowPickingDialog(subsituteLicense);
                DisableScanner();

                // The condition reduces to: the detour is allowed, the job needs outwards serials,
                // and no substitute serial was given. Serial capture then returns here with the
                // detour disabled.
                if (tryForOutwardsSerial && _scannedPickJob.SerialNumberType == Obdero.ErpShared.Enums.Inventory.Product.SerialNumberType.Outwards &&
                    ((string.IsNullOrEmpty(_scannedPickJob.Serial) && string.IsNullOrEmpty(subsituteSerial)) || string.IsNullOrEmpty(subsituteSerial)))
                {
                    DismissPickDialog();
                    EnableScanner();
                    var selectPickJob = new ParcelablePickJob { PickJob = _scannedPickJob };
                    var intent = new Intent(this, typeof(OutwardsSerialCaptureListActivity));
                    OutwardsSerialCaptureListActivity.PutIntentData(intent, docketId: _scannedPickJob.DocketId, pickJob: _scannedPickJob, substitutionActive: true,
                        selectedLicensePlateId: substituteLicensePlateId, selectedLicensePlateNumber: subsituteLicense, selectedSerialNumber: subsituteSerial);
                    Parent.StartActivityForResult(intent, (int)ActivityRequestCode.OutwardsSerialCapture);
                    return;
                }

                var allocationIds = _scannedPickJob.Allocations.Select(a => a.AllocationId);
                var result = await _pickAllocationApiService.SubstituteAsync(allocationIds, substituteLicensePlateId);

                await HandleSubstitutePickAllocationsResultAsync(result, subsituteLicense);
            }
            catch (Exception ex)
            {
                HandleSendMessageException(ex, nameof(SubstituteLicensePlateAsync), subsituteLicense);
            }
            finally
            {
                DismissPickDialog();
                EnableScanner();
            }
        }

        private async Task HandleSubstitutePickAllocationsResultAsync(Obdero.Client.Infrastructure.Wrapper.IResult<Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses.SubstitutePickAllocations.DTSubstitutedPickAllocationCollection> result, string barcode)
        {
            if (result.HasSucceeded)
            {
                // After a successful substitution, jobs are reloaded and the search reruns with
                // the new plate so it is selected and picked by the normal rules.
                await QueryPickJobsAsync();
                await SearchForScannedBarcodeAsync(barcode);
            }
            else
            {
                var errors = result.Errors.Prepend("Failed to substitute pick allocations.");
                var errorMessage = string.Join(Environment.NewLine, errors.ToArray());
                HandleErrorMessage(errorMessage, barcode, nameof(SubstituteLicensePlateAsync));
            }
        }

        private ProgressDialog _searchingDialog;

        /// <summary>
        /// Stamps a new search token from the current time; back cancels the dialog, but a touch
        /// outside it does not.
        /// </summary>
        private void ShowSearchingDialog()
        {
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage("Searching Database ...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _searchingDialog.SetCancelable(true);
            _searchingDialog.SetCanceledOnTouchOutside(false);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        /// <summary>
        /// Blanking the token makes any pending load discard its response. Before the first load,
        /// cancelling also leaves the screen.
        /// </summary>
        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WritePickDocketLog("OnSearchDialogCancelEvent.");
            _searchDate = "";
            if (!_docketLoaded)
                GoBack(null);
        }

        /// <summary>
        /// Closes and disposes the dialog once; errors are recorded with App Center Crashes, not
        /// thrown.
        /// </summary>
        private void DismissSeachDialog()
        {
            try
            {
                if (_searchingDialog != null)
                {
                    _searchingDialog.Dismiss();
                    _searchingDialog.Dispose();
                    _searchingDialog = null;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private ProgressDialog _pickingDialog;

        /// <summary>
        /// Any open picking dialog is closed first, so only one exists. The text is kept for saved
        /// state, and the dialog cannot be cancelled and sits at the bottom centre.
        /// </summary>
        void ShowPickingDialog(string productCode)
        {
            try
            {
                if (_pickingDialog != null)
                {
                    DismissPickDialog();
                }
                _pickingDialog = new ProgressDialog(this);
                _dialogText = productCode;
                _pickingDialog.SetMessage($"Picking Product:{Environment.NewLine}[{productCode}]");
                _pickingDialog.Indeterminate = true;
                _pickingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                _pickingDialog.SetCancelable(false);
                Android.Views.WindowManagerLayoutParams wmlp = _pickingDialog.Window.Attributes;
                wmlp.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
                _pickingDialog.Show();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Also blanks _dialogText, so OnSaveInstanceState saves no dialog once it has been closed.
        /// </summary>
        private void DismissPickDialog()
        {
            try
            {
                if (_pickingDialog != null)
                {
                    _pickingDialog.Dismiss();
                    _pickingDialog.Dispose();
                    _pickingDialog = null;
                    _dialogText = "";
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        #region CustomWorkflow
        /// <summary>
        /// Opens the relocate screen for the selected plate with a destination scan. Its result
        /// comes back through the CustomPickWorkflow case.
        /// </summary>
        private void OpenCustomPickRelocate()
        {
            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogInformation("Pick Docket Scan - Open Custom Workflow. " + string.Format("Docket#:{0} - LP:[{1}]",
                _docketsById[_scannedPickJob.DocketId], _scannedPickJob.LicensePlateNumber), true);

            var intent = RelocateActivity.CreateIntent(this, "Custom Pick Workflow", _scannedPickJob.LicensePlateNumber, true, true, "Scan Destination");
            Parent.StartActivityForResult(intent, (int)ActivityRequestCode.CustomPickWorkflow);
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
        }

        /// <summary>
        /// A conveyor-discharge destination picks the job. A move to another bin reloads the jobs.
        /// A move back to the job's own bin does nothing further.
        /// </summary>
        private async Task HandleCustomPickResponseAsync(Intent data)
        {
            var relocationData = RelocateActivity.GetResultData(data);

            if (relocationData.StorageType == StorageType.ConveyorDischarge)
            {
                QueryBarcodeScan(_scannedPickJob.LicensePlateNumber);
            }
            else if (relocationData.StorageBinId != _scannedPickJob.StorageBinId)
            {
                await LoadPickDocketsAsync();
            }
        }
        #endregion CustomWorkflow

        /// <summary>
        /// The stock list is shared through the Database singleton with the selection cleared
        /// first, so the SelectLicence result reads only a fresh choice.
        /// </summary>
        private void ShowSelectLicensePlate(List<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand> stock)
        {
            _database.StockList = stock;
            _database.SelectedStock = null;
            var intent = SelectLicencePlateActivity.CreateIntent(this, _docketNumbers, false, null);
            Parent.StartActivityForResult(intent, (int)ActivityRequestCode.SelectLicence);
            OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);
            DismissPickDialog();
        }

        void OnChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            UIPickJob selectedPickJob = _listAdapter.GetPickJob(e.GroupPosition, e.ChildPosition);
            // A null _docketsById makes the comparison false, so clicks before loading or after
            // GoBack are ignored.
            if (selectedPickJob != null && _docketsById?[selectedPickJob.DocketId].Status == DocketStatus.Unpicked)
            {
                Toast.MakeText(this, "Click and hold to show available stock.", ToastLength.Long).Show();
                if (selectedPickJob != null)
                {
                    _listAdapter.SetSelectedItem(selectedPickJob, false);
                }
            }
        }

        /// <summary>
        /// Long click opens available stock for manual substitution. Group headers and customers
        /// without manual substitution get an error dialog. A position that no longer matches the
        /// adapter is reported instead of thrown.
        /// </summary>
        void OnItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            long listPosition = _detailsList.GetExpandableListPosition(e.Position);
            int childPosition = ExpandableListView.GetPackedPositionChild(listPosition);
            int groupPosition = ExpandableListView.GetPackedPositionGroup(listPosition);

            // A negative child position means the long click landed on a bin header rather than a
            // pick job.
            if (childPosition < 0)
            {
                HelperFunctions.ShowInfoDialog(this, "Tap And Hold Error", "You can only 'Tap-And-Hold' on a job detail line, not the location lines", OkDialogButtonClick);
                return;
            }

            if (!_allowManualSubstitution)
            {
                HelperFunctions.ShowInfoDialog(this, "Tap And Hold Error", "Manual Substitution is not allowed for this Customer", OkDialogButtonClick);
                return;
            }

            try
            {
                _scannedPickJob = null;
                _scannedPickJob = _listAdapter.GetPickJob(groupPosition, childPosition);
            }
            catch (ArgumentOutOfRangeException aofr)
            {
                HandleArgumentOutOfRangeException(aofr, e, listPosition, childPosition, groupPosition);
            }

            // Only jobs whose docket is still Unpicked can be substituted; the request carries the
            // first allocation's Id, and the choice comes back through the AvailableSOH case.
            if (_scannedPickJob != null && _docketsById?[_scannedPickJob.DocketId].Status == DocketStatus.Unpicked)
            {
                _listAdapter.SetSelectedItem(_scannedPickJob, false);

                var serialScanningEnabled = _productSettingsById.GetValueOrDefault(_scannedPickJob.ProductId)?.ForceUniqueReferenceScanningOnPick ?? false;

                var intent = AvailableStockOnHandActivity.CreateIntent(this, _scannedPickJob.Allocations.First().AllocationId, _scannedPickJob.ProductCode, _scannedPickJob.ProductDescription,
                    _scannedPickJob.ProductGtin8, _scannedPickJob.ProductGtin13, _scannedPickJob.ProductGtin14, _scannedPickJob.BaseQuantity,
                    serialScanningEnabled, _scannedPickJob.QuantitySummary);
                Parent.StartActivityForResult(intent, (int)ActivityRequestCode.AvailableSOH);
                OverridePendingTransition(Resource.Animation.slide_from_right, Resource.Animation.slide_to_left);

                HideResponseFields();

                RestServiceFunctions rest = new RestServiceFunctions();
                rest.LogInformation(string.Format("Pick Docket - Dkt#:{0} - Stock on Hand For '{1}' [{2}]", _docketsById[_scannedPickJob.DocketId], _scannedPickJob.ProductCode, _scannedPickJob.LicensePlateNumber), true);
            }
        }

        /// <summary>
        /// Collects the positions and the adapter's group and child counts into a report, logs the
        /// exception, and shows a dialog whose OK re-enables the scanner.
        /// </summary>
        private void HandleArgumentOutOfRangeException(ArgumentOutOfRangeException aofr, AdapterView.ItemLongClickEventArgs e, long listPosition, int childPosition, int groupPosition)
        {
            string errMsg = string.Format("Position:{0} - list:{1} - child:{2} - group:{3}", e.Position, listPosition, childPosition, groupPosition);
            int groupCount = _listAdapter.GroupCount;
            string adapterCountError = string.Format("GroupCount:{0}", groupCount);
            string childrenCountError = "";
            if (groupPosition >= 0 && groupPosition < groupCount)
            {
                int childrenCount = _listAdapter.GetChildrenCount(groupPosition);
                UIPickJobsByLocation locationJobs = (UIPickJobsByLocation)_listAdapter.GetGroup(groupPosition);
                childrenCountError = string.Format("ChildCount[{0}]:{1}", locationJobs.StorageBinFullName, childrenCount);
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("ArgumentOutOfRangeException in PickDocketActivity.OnItemLongClick.GetJobDetail");
            sb.AppendLine();
            sb.AppendLine(string.Format("PickDocket:{0}", _docketNumbersCsv));
            sb.AppendLine("PositionValues:: " + errMsg);
            sb.AppendLine(adapterCountError);
            if (!string.IsNullOrWhiteSpace(childrenCountError))
            {
                sb.AppendLine(childrenCountError);
            }

            RestServiceFunctions rest = new RestServiceFunctions();
            rest.LogError(aofr, "PickDocketActivity.OnItemLongClick.GetJobDetail");
            HelperFunctions.ShowInfoDialog(this, "SmartSCAN Error", "Error opening the Available Stock On Hand for the selected license plate", OkDialogButtonClick);
        }
    }
}
