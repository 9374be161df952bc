/*
 * Home screen fragment that takes a barcode (typed and confirmed with Enter, delivered through
 * ParseScannedBarcode, or read with the ZXing camera scanner) and decides which screen should
 * handle it. QueryBarcodeData disables scanning and shows a searching dialog. RunDataQueryAsync
 * then queries the device REST API and, when WMS is licensed, the stock, docket and group pick
 * label services in parallel. It routes the combined result on the UI thread. A route either
 * stores a deserialised DTO on Database.Instance and starts another activity, shows a child
 * fragment in framingLayout, or shows the error panel. Every route dismisses the searching dialog,
 * and the shared _barcodeEntry text is both the query input and the field that handlers clear.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.WMS;
using Android.Net;
using Android.Media;
using Microsoft.Extensions.DependencyInjection;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.Misc;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.GroupPickLabels;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;
using Obdero.ErpShared;
using Obdero.ErpShared.Enums.Docket;

namespace SmartSCAN
{
    /// <summary>
    /// Hosts the barcode entry controls and an error panel, with framingLayout as the container for
    /// bin and product result fragments.
    /// </summary>
    [Activity(Label = "Obdero SmartSCAN")]
    public class HomeFragment : Android.Support.V4.App.Fragment
    {
        #region fields
        private EditText _barcodeEntry;
        private Button _scanButton;
        private TextView _employeeText;
        private TextView _versionSummaryText;
        private ImageButton _clearButton;
        private RelativeLayout _errorLayout;
        private TextView _responseText;
        private ImageView _responseImage;
        private RelativeLayout _framingLayout;
        private LinearLayout _backgroundLayout;
        private SmartSCANApp _app;
        private Database _database;

        private IDebtorService _debtorService;
        private IDocketService _docketService;
        private IGroupPickLabelService _groupPickLabelService;
        private ILicensePlateService _licensePlateService;
        private IStockService _stockService;
        /// <summary>
        /// Created anew for each search and set back to null by DismissSeachDialog, so null means
        /// no searching dialog is open.
        /// </summary>
        private ProgressDialog _searchingDialog;
        private string _searchDate = "";
        private DTStock _stock;
        #endregion fields

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor, so any state has
        /// to come from Arguments, not constructor parameters.
        /// </summary>
        public HomeFragment()
        {
        }

        /// <summary>
        /// Resolves the services, inflates and binds the views, decides from the licence flags
        /// whether scanning is offered, and then shows or hides the error panel according to the
        /// "ErrorMsg" argument.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Each new view opens a fresh dependency injection scope, so scoped services are new
            // each time the view is created.
            var serviceScope = Startup.CreateScope();
            _debtorService = serviceScope.ServiceProvider.GetRequiredService<IDebtorService>();
            _docketService = serviceScope.ServiceProvider.GetRequiredService<IDocketService>();
            // Resolved with GetService rather than GetRequiredService, so this field is null if
            // the service is not registered.
            _groupPickLabelService = serviceScope.ServiceProvider.GetService<IGroupPickLabelService>();
            _licensePlateService = serviceScope.ServiceProvider.GetRequiredService<ILicensePlateService>();
            _stockService = serviceScope.ServiceProvider.GetRequiredService<IStockService>();

            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.HomeFragment, container, false);
            _app = SmartSCANApp.Instance;
            _database = Database.Instance;

            _barcodeEntry = view.FindViewById<EditText>(Resource.Id.barcodeEntry);
            _scanButton = view.FindViewById<Button>(Resource.Id.scanButton);
            _employeeText = view.FindViewById<TextView>(Resource.Id.employeeText);
            _versionSummaryText = view.FindViewById<TextView>(Resource.Id.versionSummaryText);
            _clearButton = view.FindViewById<ImageButton>(Resource.Id.clearButton);
            _errorLayout = view.FindViewById<RelativeLayout>(Resource.Id.errorLayout);
            _responseText = view.FindViewById<TextView>(Resource.Id.responseText);
            _responseImage = view.FindViewById<ImageView>(Resource.Id.responseImage);
            _framingLayout = view.FindViewById<RelativeLayout>(Resource.Id.framingLayout);
            _backgroundLayout = view.FindViewById<LinearLayout>(Resource.Id.backgroundLayout);

            // LoginResponse must already be set when this fragment is created, because empName is
            // read from it directly.
            _employeeText.Text = _database.LoginResponse.empName;
            _versionSummaryText.Text = "SmartSCAN " + Database.AppVersionSummary;
            // With neither licence, the entry field and both buttons are hidden. IsScanningAllowed
            // is also cleared, so every later EnableScanner call returns early and the scanner
            // stays off.
            if (_database.FreightLicensed == false && _database.WmsLicensed == false)
            {
                _barcodeEntry.Visibility = ViewStates.Gone;
                _scanButton.Visibility = ViewStates.Gone;
                _clearButton.Visibility = ViewStates.Gone;
                HelperFunctions.IsScanningAllowed = false;
                if (HelperFunctions.HasBuiltinScanner)
                {
                    // The task is discarded, and the caller name string only identifies where the
                    // disable request came from.
                    _ = HelperFunctions.DisableScannerAsync(nameof(HomeFragment) + "." + nameof(OnCreateView));
                }
            }
            else
            {
                // Typed barcodes are submitted with the Enter key through this handler; camera
                // scans go through the scan button wired up in InitialiseScanner.
                _barcodeEntry.KeyPress += OnBarcodeEntryKeyPress;

                _clearButton.Click += delegate {
                    _barcodeEntry.Text = "";
                };

                _scanButton.RequestFocus();
                InitialiseScanner(view, savedInstanceState);
            }

            // Arguments is null when the fragment was created without a bundle, and the
            // null-conditional then gives a null message, which hides the panel.
            var errorMsg = Arguments?.GetString("ErrorMsg");
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                ShowErrorResponse(errorMsg);
            }
            else
            {
                HideResponse();
            }

            return view;
        }

        /// <summary>
        /// Clears only the message text and hides the error panel; the image and background
        /// visibility stay as they were.
        /// </summary>
        private void HideResponse()
        {
            _responseText.Text = "";
            _errorLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Shows the background and the error panel, sets the cancel image and the error colour,
        /// and plays the failure tone. Callers dismiss the searching dialog themselves.
        /// </summary>
        private void ShowErrorResponse(string error)
        {
            _backgroundLayout.Visibility = ViewStates.Visible;
            _errorLayout.Visibility = ViewStates.Visible;
            _responseText.Text = error;
            _responseImage.SetImageResource(Resource.Drawable.cancel_upscale512x512);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.error_notification);
            PlaySound.PlayNotification(Activity, SmartSCAN.Resource.Raw.failure_tone, false);
        }

        /// <summary>
        /// Marks scanning as allowed so EnableScanner will act. On devices with a built-in scanner
        /// the camera button and its spacer are hidden and the scanner is enabled against
        /// _barcodeEntry; otherwise the button's touch handler starts a camera scan.
        /// </summary>
        private void InitialiseScanner(View view, Bundle savedInstanceState)
        {
            HelperFunctions.IsScanningAllowed = true;
            if (HelperFunctions.HasBuiltinScanner)
            {
                // spacer2 is looked up from the inflated view because this runs inside
                // OnCreateView, before the fragment's View property is available.
                view.FindViewById<View>(Resource.Id.spacer2).Visibility = ViewStates.Gone;
                _scanButton.Visibility = ViewStates.Gone;
                _ = HelperFunctions.EnableScannerAsync(nameof(HomeFragment) + "." + nameof(InitialiseScanner), Activity, _barcodeEntry);
            }
            else
            {
                _scanButton.Touch += OnScanButtonTouch;
            }
        }

        /// <summary>
        /// Called when a search starts so a second barcode cannot start another query. A built-in
        /// scanner is disabled asynchronously, while the camera button is simply greyed out.
        /// </summary>
        private void DisableScanner()
        {
            if (HelperFunctions.HasBuiltinScanner)
            {
                _ = HelperFunctions.DisableScannerAsync(nameof(HomeFragment) + "." + nameof(DisableScanner));
            }
            else
            {
                _scanButton.Enabled = false;
            }
        }

        /// <summary>
        /// The IsScanningAllowed guard keeps the scanner off on unlicensed devices, even though
        /// every result path calls this method.
        /// </summary>
        private void EnableScanner()
        {
            if (!HelperFunctions.IsScanningAllowed)
            {
                return;
            }

            if (HelperFunctions.HasBuiltinScanner)
            {
                _ = HelperFunctions.EnableScannerAsync(nameof(HomeFragment) + "." + nameof(EnableScanner), Activity, _barcodeEntry);
            }
            else
            {
                _scanButton.Enabled = true;
            }
        }

        /// <summary>
        /// Other keys are left unhandled so they reach the EditText normally. Enter is consumed on
        /// both key down and key up but only queries on Up, so one press runs a single query.
        /// </summary>
        private void OnBarcodeEntryKeyPress(object sender, View.KeyEventArgs e)
        {
            e.Handled = false;
            if (e.KeyCode == Keycode.Enter)
            {
                if (e.Event.Action == KeyEventActions.Up)
                {
                    QueryBarcodeData();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Down only shows the pressed state; the camera scan starts when the finger lifts.
        /// </summary>
        private void OnScanButtonTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                _scanButton.Pressed = true;
            }
            if (e.Event.Action == MotionEventActions.Up)
            {
                RunZXingScanner();
            }
        }

        /// <summary>
        /// Leaving the screen removes any result fragment and clears the entry and error panel, so
        /// the screen is blank when the user returns.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            RemoveExistingFragmemt();
            _barcodeEntry.Text = "";
            HideResponse();
        }

        /// <summary>
        /// An async void handler started from a touch event. A null result means no barcode was
        /// read and nothing happens; otherwise the default notification sound plays before the
        /// barcode is submitted.
        /// </summary>
        private async void RunZXingScanner()
        {
            ZXing.Mobile.MobileBarcodeScanner scanner;
            ZXing.Mobile.MobileBarcodeScanningOptions options;
            ZXing.Result result;

            scanner = new ZXing.Mobile.MobileBarcodeScanner();
            options = new ZXing.Mobile.MobileBarcodeScanningOptions();
            result = await scanner.Scan(options);
            if (result != null)
            {
                var barcode = result.Text;
                var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                var ringtone = RingtoneManager.GetRingtone(Android.App.Application.Context, uri);
                ringtone.Play();
                this.ParseScannedBarcode(barcode);
            }
        }

        /// <summary>
        /// Public entry point for a scanned barcode. The text field update and the query run
        /// through RunOnUiThread, so callers on a background thread, such as the ZXing
        /// continuation, are also handled.
        /// </summary>
        public void ParseScannedBarcode(string barcode)
        {
            DebugLogWriter.Instance.WriteLog($"{nameof(HomeFragment)}.{nameof(ParseScannedBarcode)} - [{barcode}]");
            Activity.RunOnUiThread(() =>
            {
                _barcodeEntry.Text = barcode;
                QueryBarcodeData();
            });
        }

        /// <summary>
        /// Whitespace-only or empty text is ignored. Otherwise the keyboard and old error are
        /// hidden, scanning is disabled, and any previous result fragment is removed. The dialog is
        /// shown before the query task starts so the dialog exists when a result handler dismisses
        /// it.
        /// </summary>
        private void QueryBarcodeData()
        {
            DebugLogWriter.Instance.WriteLog($"{nameof(HomeFragment)}.{nameof(QueryBarcodeData)}:[{_barcodeEntry.Text}]");
            if (string.IsNullOrWhiteSpace(_barcodeEntry.Text))
            {
                return;
            }

            HelperFunctions.HideSoftInput(Activity, null);

            HideResponse();
            DisableScanner();

            RemoveExistingFragmemt();
            ShowSearchingDialog();

            // Scanning counts as activity, so the idle logout timer restarts on each submitted
            // barcode.
            IdleLogoutMonitor.Instance.ResetAlarm();
            // The task is discarded because RunDataQueryAsync catches its own exceptions and
            // reports them on the UI thread.
            _ = RunDataQueryAsync();
        }

        /// <summary>
        /// Reads the barcode from the entry field, runs both back-end queries concurrently and
        /// waits for both. It logs timing when the device API answered, then routes the result on
        /// the UI thread.
        /// </summary>
        private async Task RunDataQueryAsync()
        {
            try
            {
                var rest = new RestServiceFunctions();
                var barcode = _barcodeEntry.Text;

                // The stopwatch covers both queries together, and it is logged against the
                // server's own processing time from the device API result.
                var timer = System.Diagnostics.Stopwatch.StartNew();

                var queryDeviceApi = rest.QueryScannedBarcode(barcode);
                var queryWmsErpApi = QueryWmsAsync(barcode);

                // If either task faults, WhenAll throws into the catch below. After WhenAll the
                // two awaits only unwrap results that are already complete. ConfigureAwait(false)
                // can leave the code off the UI thread, which is why all view work below goes
                // through RunOnUiThread.
                await Task.WhenAll(queryDeviceApi, queryWmsErpApi).ConfigureAwait(false);

                var apiResult = await queryDeviceApi;
                var wmsQueryResult = await queryWmsErpApi;

                timer.Stop();

                if (apiResult != null)
                {
                    // Awaited inside the try, so an exception while posting the timing goes to the
                    // catch, and the result is then not routed.
                    await rest.PostLogPerformance(timer.Elapsed.TotalSeconds, apiResult.ProcessingTimeInSeconds, "QueryScan").ConfigureAwait(false);
                }

                Activity.RunOnUiThread(() =>
                {
                    // The background is hidden before routing; ShowErrorResponse makes it visible
                    // again on the error paths.
                    _backgroundLayout.Visibility = ViewStates.Gone;

                    // A non-null freight result wins, except when it is NotFound and WMS found
                    // a match for the same barcode.
                    if (apiResult != null && (apiResult.dataType != VELVATRO.DTO.SmartSCAN.BarcodeData.NotFound || wmsQueryResult.ScannedBarcodeType == VELVATRO.DTO.SmartSCAN.BarcodeData.NotFound))
                    {
                        switch (apiResult.dataType)
                        {
                            // Reached only when WMS also found nothing; for example, both results
                            // NotFound give this message rather than "No Result for barcode".
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.NotFound:
                                DismissSeachDialog();
                                ShowErrorResponse("Scanned barcode not recognised in the database");
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.pick_docket:
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.put_docket:
                                // The overload taking a payload deserialises the docket and uses
                                // the data type to choose pick or put.
                                HandleDocketResult(apiResult.payload, apiResult.dataType);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.connoteQuery:
                                HandleConsignmentResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.licensePlateQuery:
                                HandleFreightLicensePlateResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.manifestQuery:
                                HandleManifestResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.localVehicleQuery:
                                HandleLocalVehicleResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.manifestSearchQuery:
                                HandleManifestListResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.trailerLoadQuery:
                                HandleTrailerLoadResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.stock_take_job:
                                HandleStockTakeJobResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.dockLocationQuery:
                                HandleDockLocationResult(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.EmptyFleetQuery:
                                HandleEmptyFleetResult(apiResult.payload);
                                break;
                            // For this type the payload is the error text itself, shown as it is.
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.RetrieveError:
                                DismissSeachDialog();
                                ShowErrorResponse(apiResult.payload);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.DocketIsCancelled:
                                DismissSeachDialog();
                                ShowErrorResponse("This docket has been cancelled");
                                break;
                            default:
                                HandleUnknownSmartSCANResponse(apiResult.dataType);
                                break;
                        }
                    }
                    else if (wmsQueryResult.Errors?.Any() == true)
                    {
                        // WMS errors take priority over any WMS match. For example, a group pick
                        // label that was found while the stock search failed still ends here, with
                        // the messages joined one per line.
                        DismissSeachDialog();
                        ShowErrorResponse(string.Join(System.Environment.NewLine, wmsQueryResult.Errors));
                    }
                    else if (wmsQueryResult.ScannedBarcodeType != VELVATRO.DTO.SmartSCAN.BarcodeData.NotFound)
                    {
                        // ProductSearchQuery, which is set when a product matches zero or several
                        // license plates, has no case here and falls to the default "not
                        // supported" message.
                        switch (wmsQueryResult.ScannedBarcodeType)
                        {
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.ProductInstanceQueryByLP:
                                HandleProductInstanceByLP(wmsQueryResult.DetailedStockOnHand, wmsQueryResult.Consolidation);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.binQuery:
                                HandleBinQueryResponse(wmsQueryResult.StorageBin, wmsQueryResult.DetailedStockOnHand);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.put_docket:
                                // For WMS dockets, the scanned barcode is passed in the license
                                // plate argument and the docket is always opened as a put docket.
                                HandleDocketResult(wmsQueryResult.Docket.DocketId, wmsQueryResult.Docket.DocketNumber, wmsQueryResult.DocketEnableSscc, barcode, false);
                                break;
                            case VELVATRO.DTO.SmartSCAN.BarcodeData.GroupPickLabel:
                                HandleGroupPickResult(wmsQueryResult.GroupPick, barcode);
                                break;
                            default:
                                HandleUnknownSmartSCANResponse(wmsQueryResult.ScannedBarcodeType);
                                break;
                        }
                    }
                    else
                    {
                        // Reached only when the device API returned null and WMS matched nothing
                        // and had no errors.
                        HandleNoBarcodeResult();
                    }

                    // Runs after every branch, including those that started another activity, so
                    // the scanner is re-enabled once routing is done.
                    EnableScanner();
                });
            }
            catch (Exception ex)
            {
                // HandleQueryBarcodeException shows the error, dismisses the dialog and clears the
                // field, and the scanner is re-enabled on the UI thread afterwards.
                HandleQueryBarcodeException(ex);
                Activity.RunOnUiThread(() => EnableScanner());
            }
        }

        /// <summary>
        /// Builds the WMS side of a scan. Later matches overwrite ScannedBarcodeType, so the
        /// precedence is bin, then product or license plate, then pending docket, then group pick
        /// label. For example, a barcode that matches both a bin and a pending docket ends as
        /// put_docket. Without a WMS licence the result is returned with an empty error list and no
        /// match set.
        /// </summary>
        private async Task<DTQueryWmsResult> QueryWmsAsync(string barcode)
        {
            var result = new DTQueryWmsResult();
            var errors = new List<string>();

            // Only bother checking if WMS is licensed
            if (Database.Instance.WmsLicensed)
            {
                var searchStock = HelperFunctions.SearchStockAsync(_stockService, barcode);
                var searchDockets = HelperFunctions.SearchDocketsAsync(_docketService, barcode, DocketType.IntraWarehouseTransfer);
                // The three lookups start together and are awaited as a group, so total time is
                // that of the slowest one rather than the sum.
                var fetchGroupPickLabel = _groupPickLabelService.GetDocketsByGroupPickLabelAsync(barcode);

                await Task.WhenAll(searchStock, searchDockets, fetchGroupPickLabel);

                var stockSearchResult = await searchStock;
                var docketSearchResult = await searchDockets;
                var groupPickLabelResult = await fetchGroupPickLabel;

                // A deferred Select over the stock list, so each Count, Any and the detailed stock
                // call below enumerates it again.
                var licensePlateIds = Enumerable.Empty<int>();

                if (stockSearchResult.HasSucceeded)
                {
                    licensePlateIds = stockSearchResult.Value.Stock.Select(x => x.LicensePlateId);

                    // Only the first matched bin is kept, and a match sets the type to binQuery.
                    result.StorageBin = stockSearchResult.Value.MatchedStorageBins?.FirstOrDefault();
                    if (result.StorageBin is not null)
                    {
                        result.ScannedBarcodeType = VELVATRO.DTO.SmartSCAN.BarcodeData.binQuery;
                    }

                    result.Product = stockSearchResult.Value.MatchedProducts?.FirstOrDefault();
                    if (result.Product is not null)
                    {
                        // A matched product with exactly one license plate becomes
                        // ProductInstanceQueryByLP; with 0 or 3 plates it becomes
                        // ProductSearchQuery. Either one replaces a bin match.
                        result.ScannedBarcodeType = licensePlateIds.Count() == 1 ? VELVATRO.DTO.SmartSCAN.BarcodeData.ProductInstanceQueryByLP : VELVATRO.DTO.SmartSCAN.BarcodeData.ProductSearchQuery;
                    }

                    // The consolidation is carried along for the product screen but does not
                    // change the barcode type.
                    result.Consolidation = stockSearchResult.Value.MatchedConsolidations?.FirstOrDefault();

                    // Stock found with no bin or product match, for example a scanned license
                    // plate number, is treated as a license plate query.
                    if (result.ScannedBarcodeType == VELVATRO.DTO.SmartSCAN.BarcodeData.NotFound && licensePlateIds.Any())
                    {
                        result.ScannedBarcodeType = VELVATRO.DTO.SmartSCAN.BarcodeData.ProductInstanceQueryByLP;
                    }
                }
                else
                {
                    // A failed stock search adds a leading "Stock search failed." line before the
                    // service's own messages.
                    errors.AddRange(new[] { "Stock search failed." }.Concat(stockSearchResult.Errors));
                }

                if (docketSearchResult.HasSucceeded)
                {
                    // Only dockets of the intra-warehouse transfer type are searched, and only the
                    // first one still Pending counts, so completed or cancelled dockets never
                    // match.
                    var docket = docketSearchResult.Value.Dockets
                        .Where(d => d.DocketStatus == DocketStatus.Pending)
                        .FirstOrDefault();

                    if (docket is not null)
                    {
                        result.ScannedBarcodeType = VELVATRO.DTO.SmartSCAN.BarcodeData.put_docket;
                        result.Docket = docket;

                        // Need to get the enable sscc debtor setting
                        if (docket.AccountOwnerRecordTypeId == RecordType.Debtor.Id)
                        {
                            // A failed settings call adds errors, which makes RunDataQueryAsync
                            // show the errors instead of opening the docket. A null settings value
                            // gives false.
                            var debtorSettingResult = await _debtorService.GetDebtorWmsSettingsAsync(docket.AccountOwnerId);
                            if (debtorSettingResult.HasSucceeded)
                            {
                                result.DocketEnableSscc = debtorSettingResult.Value?.EnableSscc ?? false;
                            }
                            else
                            {
                                errors.AddRange(new[] { "Getting docket debtor settings failed." }.Concat(debtorSettingResult.Errors));
                            }
                        }
                    }
                }
                else
                {
                    // Docket search errors are added without a heading line.
                    errors.AddRange(docketSearchResult.Errors);
                }

                // A successful group pick label lookup overrides every earlier match.
                if (groupPickLabelResult.HasSucceeded)
                {
                    result.ScannedBarcodeType = VELVATRO.DTO.SmartSCAN.BarcodeData.GroupPickLabel;
                    result.GroupPick = groupPickLabelResult.Value;
                }
                else if ((int)groupPickLabelResult.StatusCode != 404)
                {
                    errors.AddRange(groupPickLabelResult.Errors);
                }

                // Detailed stock is fetched only for the current warehouse,
                // and it is skipped when a docket matched, since the docket screen does not use
                // it.
                if (licensePlateIds.Any() && result.Docket is null)
                {
                    // The stock is limited to the device's current warehouse. If this call fails,
                    // DetailedStockOnHand stays unset and the error list is no longer empty, so
                    // the caller shows the errors.
                    var detailedStockResult = await _stockService.GetDetailedStockOnHandAsync(
                        new[] { Database.Instance.WarehouseId },
                        licensePlateIds
                    );
                    if (detailedStockResult.HasSucceeded)
                    {
                        result.DetailedStockOnHand = detailedStockResult.Value.DetailedStockOnHand;
                    }
                    else
                    {
                        errors.AddRange(new[] { "Detailed stock on hand query failed." }.Concat(detailedStockResult.Errors));
                    }
                }
            }

            // Errors is always assigned, possibly empty, so the caller's Errors?.Any() check is
            // false on a clean result.
            result.Errors = errors;
            return result;
        }

        /// <summary>
        /// Removes the first child fragment, if any, and shows the background again. It runs before
        /// every search and on pause, so an old bin or product view does not stay under a new
        /// result.
        /// </summary>
        private void RemoveExistingFragmemt()
        {
            var transaction = ChildFragmentManager;
            var fragmentTransaction = transaction.BeginTransaction();

            if (transaction.Fragments != null)
            {
                try
                {
                    // Only the entry at index 0 is removed, and only when it is not null.
                    if (transaction.Fragments.Count >= 1 && transaction.Fragments[0] != null)
                        fragmentTransaction.Remove(transaction.Fragments[0]).Commit();
                }
                catch (Exception ex)
                {
                    // A failure is both shown to the user and logged, and the background is still
                    // made visible below.
                    ShowErrorResponse($"RemoveExistingFragmemt Exception:{System.Environment.NewLine}{ex.Message}");
                    HandleGeneralException($"{nameof(HomeFragment)}.{nameof(RemoveExistingFragmemt)}", ex);
                }
            }

            _backgroundLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Runs from the query's catch, possibly off the UI thread, so all view work is posted to
        /// it. The helper receives OkDialogButtonClick so that closing its dialog re-enables
        /// scanning.
        /// </summary>
        private void HandleQueryBarcodeException(Exception ex)
        {
            Activity.RunOnUiThread(() =>
            {
                HelperFunctions.HandleQueryException(ex, $"{nameof(HomeFragment)}.QueryBarcode", OkDialogButtonClick, Activity);
                DismissSeachDialog();
                _barcodeEntry.Text = "";
            });
        }

        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        private void HandleNoBarcodeResult()
        {
            DismissSeachDialog();
            ShowErrorResponse("No Result for barcode");
        }

        /// <summary>
        /// The message includes the enum name of the unhandled type, so the unsupported barcode
        /// kind is visible to the user.
        /// </summary>
        private void HandleUnknownSmartSCANResponse(VELVATRO.DTO.SmartSCAN.BarcodeData dataType)
        {
            DismissSeachDialog();
            ShowErrorResponse($"No result for barcode. {System.Environment.NewLine}{dataType} is not supported.");
        }

        /// <summary>
        /// Like the other navigation handlers, this stores the deserialised DTO on
        /// Database.Instance before starting the activity. It then clears the entry and dismisses
        /// the searching dialog.
        /// </summary>
        private void HandleConsignmentResult(string payload)
        {
            Database.Instance.ConnoteQueryResponse = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOQueryConnoteResponse>(payload);
            var intent = new Intent(Activity, typeof(LabelScanActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        private void HandleFreightLicensePlateResult(string payload)
        {
            Database.Instance.LicensePlateResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOFreightLP>(payload);
            var intent = new Intent(Activity, typeof(LabelScanActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// Both manifest screens share Database.Instance.CurrentLoad. A RunsheetScan type opens the
        /// runsheet screen, and any other type opens the manifest scan screen.
        /// </summary>
        private void HandleManifestResult(string payload)
        {
            var dtoResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOManifest>(payload);
            Intent intent = null;
            Database.Instance.CurrentLoad = dtoResult;
            if (dtoResult.type == VELVATRO.DTO.SmartSCAN.ManifestScanType.RunsheetScan)
            {
                intent = new Intent(Activity, typeof(RunsheetScanActivity));
            }
            else
            {
                intent = new Intent(Activity, typeof(ManifestScanActivity));
            }

            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// The whole list of manifests is deserialised and stored for the list screen.
        /// </summary>
        private void HandleManifestListResult(string payload)
        {
            Database.Instance.ManifestSearchList = RestServiceFunctions.DeserialisePayload<List<VELVATRO.DTO.SmartSCAN.Freight.DTOManifest>>(payload);
            var intent = new Intent(Activity, typeof(ManifestListActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        private void HandleTrailerLoadResult(string payload)
        {
            var dtoResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOTrailerLoad>(payload);
            Intent intent = null;
            Database.Instance.CurrentTrailerLoad = dtoResult;

            intent = new Intent(Activity, typeof(TrailerLoadScanActivity));

            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// A local vehicle result reuses the CurrentLoad slot and always opens the runsheet screen,
        /// sliding in from above instead of from the right.
        /// </summary>
        private void HandleLocalVehicleResult(string payload)
        {
            Database.Instance.CurrentLoad = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOManifest>(payload);
            var intent = new Intent(Activity, typeof(RunsheetScanActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.from_up_fade_in, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        private void ArriveLocalDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            var intent = new Intent(Activity, typeof(LocalArrivedActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.from_up_fade_in, Resource.Animation.fade_out);
        }

        private void LoadRunsheetDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            var intent = new Intent(Activity, typeof(RunsheetScanActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.from_up_fade_in, Resource.Animation.fade_out);
        }

        /// <summary>
        /// Builds the bin screen model by grouping the stock lines by product id and description.
        /// Each group gets a quantity summary and one child row per line. If stock is null, GroupBy
        /// throws, and the catch shows the method name and the exception message.
        /// </summary>
        private void HandleBinQueryResponse(Obdero.Contracts.Frontend.Stock.SearchStock.IStorageBin storageBin, IEnumerable<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand> stock)
        {
            try
            {
                Database.Instance.LastScannedBin = new UIClasses.UIScannedStorageBin
                {
                    FullName = storageBin.FullName,
                    Stock = stock.GroupBy(x => new
                    {
                        x.Product.Id,
                        x.Product.Description,
                    }).Select(group => new UIClasses.UIScannedStorageBinStockProductGroup
                    {
                        ProductDescription = group.Key.Description,

                        QuantitySummary = GetGroupQuantitySummary(group),

                        ChildItems = group.Select(x => new UIClasses.UIScannedStorageBinStock
                        {
                            LicensePlateNumber = x.LicensePlate.Number,

                            Batch = x.Batch,
                            Serial = x.Serial,
                            Sscc = x.Sscc,

                            Gtin8 = x.Product.Gtin8,
                            Gtin13 = x.Product.Gtin13,
                            Gtin14 = x.Product.Gtin14,

                            DateRequirementType = x.DateRequirementType.ShortName(),
                            DateRequirement = x.DateRequirement?.ToShortDateString(),

                            AllocatedQuantityString = HelperFunctions.GetAllocatedQuantitySummary(x),
                        })
                        .ToList(),
                    })
                    .ToList(),
                };

                _barcodeEntry.Text = "";
                if (Database.Instance.LastScannedBin != null)
                    DisplayFragment(new StorageBinFragment());
                else
                    ShowErrorResponse($"BinQueryResponse{System.Environment.NewLine}No Bin DTO object returned");
            }
            catch (Exception ex)
            {
                ShowErrorResponse($"HandleBinQueryResponse{System.Environment.NewLine}{ex.Message}");
                HandleGeneralException($"{nameof(HomeFragment)}.{nameof(HandleBinQueryResponse)}", ex);
            }

            // The dialog is dismissed and scanning re-enabled on both the success and the
            // exception path.
            DismissSeachDialog();
            EnableScanner();
        }

        /// <summary>
        /// The summary uses the largest pick/put unit that divides the group total exactly. For
        /// example, a total of 24 with lines in units of 5, 6 and 12 chooses 12, giving 2 complete
        /// units. When no unit divides the total, such as a partial case, the smallest unit is used.
        /// </summary>
        private string GetGroupQuantitySummary(IEnumerable<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand> stock)
        {
            // Every line's base quantity is summed first, so the chosen unit has to divide the
            // combined total, not each line.
            var totalBaseQuantity = stock.Sum(s => s.BaseQuantity);

            // Find the largest native uom that invloves complete cases of all stock
            var smartestProductPackaging = stock
                .Where(s => totalBaseQuantity % s.PickPutProductUom.BaseConversion == 0)
                .OrderByDescending(s => s.PickPutProductUom.BaseConversion)
                .FirstOrDefault() ?? stock.OrderBy(s => s.PickPutProductUom.BaseConversion).First();

            return HelperFunctions.GetPickPutQuantitySummary(
                totalBaseQuantity,
                measureUomName: smartestProductPackaging.MeasureUom?.Name,
                measureUomBaseConversion: smartestProductPackaging.MeasureUom?.BaseFactor,
                pickPutProductUomName: smartestProductPackaging.PickPutProductUom.Name,
                pickPutProductUomBaseConversion: smartestProductPackaging.PickPutProductUom.BaseConversion
            );
        }

        /// <summary>
        /// Shows the first stock line in ProductQueryFragment with totals taken over all lines. For
        /// example, lines of 10, 5 and 5 with 2 allocated give stockCount 3, totalQuantity 20 and
        /// totalAllocatedQuantity 2. An empty list passes a null first line with zero totals.
        /// </summary>
        private void HandleProductInstanceByLP(IEnumerable<Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.DTDetailedStockOnHand> stock, Obdero.Contracts.Frontend.Stock.SearchStock.IConsolidation consolidation)
        {
            try
            {
                _barcodeEntry.Text = "";
                if (stock == null)
                    ShowErrorResponse("No Product LP DTO object returned");
                else
                {
                    DisplayFragment(
                        new ProductQueryFragment(
                            stock.FirstOrDefault(),
                            consolidation,
                            stockCount: stock.Count(),
                            totalQuantity: stock.Sum(s => s.BaseQuantity),
                            totalAllocatedQuantity: stock.Sum(s => s.AllocatedQuantity)));
                }
            }
            catch (Exception ex)
            {
                ShowErrorResponse(ex.Message);
                HandleGeneralException($"{nameof(HomeFragment)}.{nameof(HandleProductInstanceByLP)}", ex);
            }

            DismissSeachDialog();
            EnableScanner();
        }

        /// <summary>
        /// Sends an exception three ways: the local debug log, App Center crash tracking with the
        /// standard properties, and the server error log.
        /// </summary>
        private void HandleGeneralException(string desc, Exception ex)
        {
            DebugLogWriter.Instance.WriteExceptionLog(desc, ex);
            var props = HelperFunctions.AppCenterBasics(desc);
            Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, props);
            var rest = new RestServiceFunctions();
            rest.LogError(ex, desc); // no await, fire and forget
        }

        /// <summary>
        /// Stores the stock take job and works out how many locations are left from the locally
        /// recorded completed barcodes. For example, "A1,B2,C3" with a LocationCount of 10 gives 7
        /// remaining. With no local record, the full count is used.
        /// </summary>
        private void HandleStockTakeJobResult(string payload)
        {
            var db = Database.Instance;
            db.CurrentStockTakeJob = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.WMS.DTOStockTakeJob>(payload);

            // Need to get/update the number of remaining locations
            JobCompletedLocations completedLocations = Database.Instance.StockTakeJobCompletedLocations(db.CurrentStockTakeJob.jobId);
            List<string> completed = null;
            if (completedLocations != null)
            {
                completed = completedLocations.barcodes.Split(',').ToList();
            }

            if (completed != null && completed.Count > 0)
            {
                db.CurrentStockTakeJob.LocationCountRemaining = db.CurrentStockTakeJob.LocationCount - completed.Count();
            }
            else
            {
                db.CurrentStockTakeJob.LocationCountRemaining = db.CurrentStockTakeJob.LocationCount;
            }

            var intent = new Intent(Activity, typeof(StockTakeJobActivity));
            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// A dock location scanned on its own only produces a guidance message, so the user stays
        /// on this screen with scanning enabled.
        /// </summary>
        private void HandleDockLocationResult(string payload)
        {
            var dtoResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTODockLocation>(payload);
            var msg = $"Dock Location: '{dtoResult.name}'{System.Environment.NewLine}Please scan Freight label first, then dock location";
            ShowErrorResponse(msg);
            DismissSeachDialog();
            EnableScanner();
            _barcodeEntry.Text = "";
        }

        /// <summary>
        /// An empty fleet item only shows a message built from its type and code, then re-enables
        /// scanning.
        /// </summary>
        private void HandleEmptyFleetResult(string payload)
        {
            var dtoResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.Freight.DTOEmptyFleet>(payload);
            var msg = $"{dtoResult.type} '{dtoResult.code}' scanned, but has no current manifest";
            ShowErrorResponse(msg);
            DismissSeachDialog();
            EnableScanner();
            _barcodeEntry.Text = "";
        }

        /// <summary>
        /// Converts a device API docket payload into the shared docket handler's arguments.
        /// pick_docket opens the pick screen, and any other type reaching here opens the put
        /// screen.
        /// </summary>
        private void HandleDocketResult(string payload, VELVATRO.DTO.SmartSCAN.BarcodeData type)
        {
            var dtoResult = RestServiceFunctions.DeserialisePayload<VELVATRO.DTO.SmartSCAN.DTODocketSearchResult>(payload);
            var isPick = type == VELVATRO.DTO.SmartSCAN.BarcodeData.pick_docket;
            HandleDocketResult(dtoResult.id, dtoResult.number, dtoResult.EnableSSCC, dtoResult.LicensePlate, isPick);
        }

        /// <summary>
        /// Pick dockets use the pick activity's own intent factory with a single docket number. Put
        /// dockets pass their details as extras, so the receiving activity has to read these same
        /// key names.
        /// </summary>
        private void HandleDocketResult(int docketId, string docketNumber, bool enableSscc, string licensePlate, bool isPick)
        {
            Intent intent;

            if (isPick)
            {
                intent = PickDocketTabbedActivity.CreateIntent(Activity, new[] { docketNumber }, docketId);
            }
            else
            {
                intent = new Intent(Activity, typeof(PutDocketTabbedActivity));
                intent.PutExtra("DocketNumber", docketNumber);
                intent.PutExtra("DocketId", docketId);
                intent.PutExtra("EnableSSCC", enableSscc);
                intent.PutExtra("LicensePlate", licensePlate);
            }

            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// Opens the pick screen for every distinct docket number on the label, so labels for A, A
        /// and B give A and B. The scanned barcode is passed along.
        /// </summary>
        private void HandleGroupPickResult(IDocketWithGroupPickLabelCollection groupPick, string barcode)
        {
            var intent = PickDocketTabbedActivity.CreateIntentForGroupPick(Activity, groupPick.GroupPickLabels.Select((d) => d.Number).Distinct(), barcode);

            StartActivity(intent);
            Activity.OverridePendingTransition(Resource.Animation.open_from_right, Resource.Animation.fade_out);
            _barcodeEntry.Text = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// Posts the transaction to the UI thread. It replaces the content of framingLayout when
        /// the child manager reports a fragment list and adds otherwise. Failures are only sent to
        /// App Center, with no message on screen.
        /// </summary>
        private void DisplayFragment(Android.Support.V4.App.Fragment frag)
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    var transaction = ChildFragmentManager;
                    var fragmentTransaction = transaction.BeginTransaction();
                    if (transaction.Fragments != null)
                    {
                        fragmentTransaction.Replace(Resource.Id.framingLayout, frag).Commit();
                    }
                    else
                    {
                        fragmentTransaction.Add(Resource.Id.framingLayout, frag).Commit();
                    }
                }
                catch (Exception ex)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }
            });
        }

        /// <summary>
        /// A spinner with no determinate progress. Because it is cancelable, the user can close it,
        /// but that does not stop the running query, whose result is still routed when it arrives.
        /// </summary>
        private void ShowSearchingDialog()
        {
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(Activity);
            _searchingDialog.SetMessage("Searching ...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _searchingDialog.SetCancelable(true);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        /// <summary>
        /// Cancelling clears the search stamp and closes the dialog; scanning stays disabled until
        /// the query finishes.
        /// </summary>
        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog($"{nameof(EmployeeLoginActivity)}.{nameof(OnSearchDialogCancelEvent)}.");
            _searchDate = "";
            DismissSeachDialog();
        }

        /// <summary>
        /// The null check makes repeated calls harmless, since several paths can dismiss the same
        /// search's dialog.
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
    }
}
