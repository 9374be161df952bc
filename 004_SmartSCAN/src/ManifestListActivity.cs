/*
 * Lets the user pick a manifest or runsheet from a list, then either hands the choice back to the
 * calling screen or opens the matching scan screen. Boolean intent extras read in OnCreate decide
 * which list is loaded: departing manifests, arriving manifests or local runsheets from a REST
 * query, or otherwise the cached search list in Database.Instance. The load runs once, on the
 * first OnStart, and each successful result replaces the list adapter. The barcode entry stays
 * hidden until a list is shown and then filters that list by the typed text. Choosing a row stores
 * it in Database.Instance.CurrentLoad and finishes this activity.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Runtime;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using Android.Views;
using Android.OS;
using Android.Media;
using Android.Content;
using Android.Widget;

namespace SmartSCAN
{
    [Activity(
        Theme = "@style/ActivityTheme", 
        Label = "ManifestListActivity")]
    public class ManifestListActivity : ScanEntryActivityBase
    {
        /// <summary>
        /// Guards OnStart so the list is loaded only on the first start; coming back to this
        /// activity later does not run the query again.
        /// </summary>
        private bool _firstDisplay = true;
        private ListView _searchList;
        private ImageButton _clearButton;

        /// <summary>
        /// Set once from intent extras in OnCreate. QuerySelectedDataAsync checks them in this
        /// order, so if several are true the first one wins.
        /// </summary>
        private bool _queryDepartingManifests;
        private bool _queryArrivingManifests;
        private bool _queryLocalRunsheets;
        /// <summary>
        /// When true, a row click returns to the caller with Result.Ok instead of starting a scan
        /// screen.
        /// </summary>
        private bool _fromConsignmentScan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ManifestListView);

            _queryDepartingManifests = Intent.GetBooleanExtra("_queryDepartingManifests", false);
            _queryArrivingManifests = Intent.GetBooleanExtra("_queryArrivingManifests", false);
            _queryLocalRunsheets = Intent.GetBooleanExtra("_queryLocalRunsheets", false);
            _fromConsignmentScan = Intent.GetBooleanExtra("_fromConsignmentScan", false);

            // Registers QueryBarcode as the handler for barcode entry; _barcodeEntry is only used
            // after this call sets it up.
            InitialiseAbstract(savedInstanceState, QueryBarcode);

            _searchList = FindViewById<ListView>(Resource.Id.searchList);
            _searchList.ItemClick += OnListItemClick;

            _clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
            _clearButton.Click += (sender, args) =>
            {
                _barcodeEntry.Text = "";
            };

            // Hidden until a list is on screen, so entering text cannot filter before an adapter
            // has been set.
            _barcodeEntry.Visibility = ViewStates.Invisible;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            DestoryAbstract();

            // The adapter is disposed and detached here, matching how HandleQueryResponse disposes
            // the previous adapter before replacing it.
            if (_searchList.Adapter != null)
            {
                ((ManifestListAdapter)_searchList.Adapter).Dispose();
                _searchList.Adapter = null;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            if(_firstDisplay)
            {
                _firstDisplay = false;
                // Posted to the UI thread so the title and adapter can be set directly once the
                // query finishes.
                RunOnUiThread(async () => await QuerySelectedDataAsync());
            }
        }

        private async System.Threading.Tasks.Task QuerySelectedDataAsync()
        {
            if (_queryDepartingManifests)
            {
                FindViewById<TextView>(Resource.Id.pageTitle).Text = "Select Departing Manifest";
                await QueryManifestsListAsync(true);
            }
            else if (_queryArrivingManifests)
            {
                FindViewById<TextView>(Resource.Id.pageTitle).Text = "Select Arriving Manifests";
                await QueryManifestsListAsync(false);
            }
            else if(_queryLocalRunsheets)
            {
                FindViewById<TextView>(Resource.Id.pageTitle).Text = "Select Local Runsheet";
                await QueryLocalRunsheetsAsync();
            }
            else
            {
                // With no query flag set, the list comes straight from
                // Database.Instance.ManifestSearchList, with no REST call and no scanner toggling.
                _searchList.Adapter = new ManifestListAdapter(this, Database.Instance.ManifestSearchList);

                _barcodeEntry.Visibility = ViewStates.Visible;
            }
        }

        private async System.Threading.Tasks.Task QueryManifestsListAsync(bool departing)
        {
            DebugLogWriter.Instance.WriteLog("ManifestListActivity.QueryManifestsList. Departing:" + departing);
            ShowSearchingDialog();
            // The scanner stays off until HandleQueryResponse succeeds or the user closes the
            // error dialog through OkDialogButtonClick.
            DisableScanner();

            string function = "QueryManifestsList. Departing:" + departing;

            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();

                // There is no ConfigureAwait here, so the rest of the method resumes on the UI
                // context and can touch views directly.
                var data = await rest.QueryManifestList(departing);

                HandleQueryResponse(rest, data, function);
                HideSoftInput();
            }
            catch(Exception ex)
            {
                HandleQueryListException(ex, function);
            }
        }

        private async System.Threading.Tasks.Task QueryLocalRunsheetsAsync()
        {
            DebugLogWriter.Instance.WriteLog("ManifestListActivity.QueryLocalRunsheets");
            ShowSearchingDialog();
            DisableScanner();

            string function = "QueryLocalRunsheets";

            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                // ConfigureAwait(false) lets the continuation run off the UI thread, so both the
                // response handling and the exception handling below are posted with
                // RunOnUiThread.
                var data = await rest.QueryLocalRunsheetsAsync().ConfigureAwait(false); ;

                RunOnUiThread(() => {
                    HandleQueryResponse(rest, data, function);
                    HideSoftInput();
                });
            }
            catch (Exception ex)
            {
                RunOnUiThread(() => HandleQueryListException(ex, function));
            }
        }

        private void HandleQueryResponse(RestServiceFunctions rest, List<DTOManifest> list, string function)
        {
            DismissSearchDialog();

            // A null list means the call failed without throwing. The last response code and
            // reason from the same RestServiceFunctions instance are shown, and the scanner
            // returns only when OK is pressed.
            if (list == null)
            {
                DebugLogWriter.Instance.WriteLog("ManifestListActivity." + function + " - RESEPOSNE IS NULL");
                string msg = string.Format("Response Code:{0}{2}Reason:{1}", rest.LastResponseCode, rest.LastResponseReason, System.Environment.NewLine);
                HelperFunctions.ShowInfoDialog(this, "Query Error", msg, OkDialogButtonClick);
            }
            else
            {
                // The previous adapter is disposed before a new one takes its place.
                if (_searchList.Adapter != null)
                {
                    ((ManifestListAdapter)_searchList.Adapter).Dispose();
                }

                _searchList.Adapter = new ManifestListAdapter(this, list);

                EnableScanner();

                _barcodeEntry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shared callback for the error dialogs; it turns back on the scanner that the query
        /// turned off.
        /// </summary>
        private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }

        private void HandleQueryListException(Exception ex, string function)
        {
            PlaySound.PlayNotification(this, Resource.Raw.beep_failure, false);
            DismissSearchDialog();

            string loc = "RunsheetSelectActivity." + function;

            HelperFunctions.HandleQueryException(ex, loc, OkDialogButtonClick, this);
        }

        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            DTOManifest data = ((ManifestListAdapter)_searchList.Adapter)[e.Position];

            Intent nextActivity = null;

            // Both branches store the chosen row in Database.Instance.CurrentLoad. The result
            // intent is null, so the caller can only find the choice there.
            if (_fromConsignmentScan)
            {
                Database.Instance.CurrentLoad = data;
                SetResult(Result.Ok, nextActivity);
            }
            else
            {
                Database.Instance.CurrentLoad = data;
                // Runsheet entries open RunsheetScanActivity; every other type opens
                // ManifestScanActivity.
                if (data.type == ManifestScanType.Runsheet)
                {
                    nextActivity = new Intent(this, typeof(RunsheetScanActivity));
                }
                else
                {
                    nextActivity = new Intent(this, typeof(ManifestScanActivity));
                }
                StartActivity(nextActivity);
            }

            // Finish runs in both branches, so this list never stays on the back stack after a
            // choice.
            OverridePendingTransition(Resource.Anim.activity_right_in, Resource.Anim.activity_left_out);
            Finish();

        }

        /// <summary>
        /// Filters the current adapter by the entry text. Any exception, including a missing
        /// adapter, is sent to App Center and otherwise ignored.
        /// </summary>
        private void QueryBarcode()
        {
            HideSoftInput();
            try
            {

                string manifestNumber = _barcodeEntry.Text;

                ((ManifestListAdapter)_searchList.Adapter).FilterListByText(manifestNumber);

            }
            catch (Exception ex)
            {
                var properties = HelperFunctions.AppCenterBasics("DebugLogWriter.WriteLog");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, properties);
            }


        }
    }
}
