/*
 * Lists stocktake jobs, reloading them from the REST service each time the activity starts and
 * opening the tapped job in StockTakeJobActivity. Each query shows a cancellable progress dialog
 * and stamps _searchDate. The response is applied on the UI thread only if that stamp is
 * unchanged, so a cancelled query or one replaced by a newer query is dropped. A null response is
 * reported by its HTTP status, and an exception plays an error tone and goes to the shared
 * handler.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using Android.Views;
using Android.Widget;
using SmartSCAN.UIClasses;
using VELVATRO.DTO.SmartSCAN.WMS;
using System.Threading.Tasks;

namespace SmartSCAN
{
    // Activity Theme with ActionBar and No Title    
    [Activity(Label = "StocktakeJobsListActivity", Theme = "@style/ActivityTheme")]
    public class StockTakeJobsListActivity : Activity
    {
        //=============  Local Variables  =============
        private ListView _listView;
        private StockTakeJobsAdapter _adapter;
        private ProgressDialog _searchingDialog;
        /// <summary>
        /// Stamp of the query in flight. Cancel and destroy set it to empty, so any pending
        /// response no longer matches it.
        /// </summary>
        private string _searchDate = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.StocktakeJobsListLayout);
            DebugLogWriter.Instance.WriteLog("StocktakeJobsListActivity.OnCreate");

            _listView = FindViewById<ListView>(Resource.Id.stockTakeJobListView); 
            _listView.ItemClick += OnListItemClick;

            _adapter = new StockTakeJobsAdapter(this);
            _listView.Adapter = _adapter; 
        }

        protected override void OnStart()
        {
            base.OnStart();
            IdleLogoutMonitor.Instance.ResetAlarm();
            // Fire-and-forget on every start, so coming back from a job screen reloads the list.
            // Exceptions are caught inside the query method.
            _ = QueryStockTakeJobsAsync(); 
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the stamp makes a response that is still pending look stale, so it is
            // dropped instead of touching disposed views.
            _searchDate = "";

            if (_listView != null)
            {
                _listView.Adapter = null;
                _listView.Dispose();
                _listView = null;
            }
            if( _adapter != null)
            {
                _adapter.Dispose();
                _adapter = null;
            }
        }

        private async Task QueryStockTakeJobsAsync()
        {
            DebugLogWriter.Instance.WriteLog("StocktakeJobsListActivity.QueryStockTakeJobs");
            ShowSearchingDialog();
            // Snapshot of the stamp just set by ShowSearchingDialog. The callback compares it to
            // detect a cancel or a newer query in the meantime.
            var searchPress = string.Copy(_searchDate);

            try
            {
                var rest = new RestServiceFunctions();
                // With ConfigureAwait(false) the continuation may resume off the UI thread, which
                // is why the view and dialog work below is posted with RunOnUiThread.
                var jobs = await rest.QueryStockTakeJobsAsync().ConfigureAwait(false);
                RunOnUiThread(() =>
                       {
                           if (!_searchDate.Equals(searchPress))
                           {
                               var message = string.Format("StocktakeJobsListActivity.QueryStockTakeJobs - Response Received IS STALE. _search={0} : check:{1}", _searchDate, searchPress);
                               DebugLogWriter.Instance.WriteLog(message);

                               return;
                           }

                           // Null means the call failed without throwing. LastResponseCode and
                           // LastResponseReason on the same rest instance explain why.
                           if (jobs == null)
                           {
                               var msg = string.Format("Response IS NULL. Response Code:{0} - Reason:{1}", rest.LastResponseCode, rest.LastResponseReason);
                               DebugLogWriter.Instance.WriteLog("StockTakeActivity.ConfirmStockDetails - " + msg);

                               if (rest.LastResponseCode == System.Net.HttpStatusCode.InternalServerError)
                               {
                                   HelperFunctions.ShowInfoDialog(this, "Server Error", "Internal Server Error");
                               }
                               else
                               {
                                   HelperFunctions.ShowInfoDialog(this, "Response Error", string.Format("Response Code:{0}{2}Reason:{1}", rest.LastResponseCode, rest.LastResponseReason, System.Environment.NewLine));
                               }
                           }
                           else
                           {
                               foreach(var job in jobs)
                               {
                                   // Each job's locations-remaining value is updated before the
                                   // adapter receives the list.
                                   HelperFunctions.UpdateStocktakeJobLocationsRemaining(job);
                               }

                               _adapter.SwapList(jobs);
                           }
                       });
            }
            catch (Exception ex)
            {
                HandleQueryStockTakeJobsException(ex);
            }

            // Reached both after success and after a handled exception. If cancel already
            // dismissed the dialog, the null check makes this a no-op.
            DismissSeachDialog();
        }

        private void HandleQueryStockTakeJobsException(Exception ex)
        {
            PlaySound.PlayNotification(this, Resource.Raw.errortone);
            HelperFunctions.HandleQueryException(ex, $"StocktakeJobsListActivity.QueryStockTakeJobs", null, this);
        }

        /* Opens the selected stocktake job 
        */
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            IdleLogoutMonitor.Instance.ResetAlarm();

            // The chosen job is passed to the next activity through the shared Database instance,
            // not through the intent.
            Database.Instance.CurrentStockTakeJob = _adapter[e.Position];
            var navigationIntent = new Intent(this, typeof(StockTakeJobActivity));
            StartActivity(navigationIntent);
            OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_top);
        }

        private void ShowSearchingDialog()
        {
            // Every query gets a new stamp, and the pending response is checked against it.
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");

            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage("Searching Database ...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _searchingDialog.SetCancelable(true);
            // Cancelling the spinner clears the stamp, so the later response is discarded rather
            // than swapped into the list.
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog("StocktakeJobsListActivity.OnSearchDialogCancelEvent.");
            _searchDate = "";
            DismissSeachDialog();
        }

        private void DismissSeachDialog()
        {
            // The null check lets both the cancel handler and the query completion call this
            // safely in either order, with no double dismissal.
            if (_searchingDialog != null)
            {
                _searchingDialog.Dismiss();
                _searchingDialog.Dispose();
                _searchingDialog = null;
            }
        }
    }
}
