/*
 * Runs the mark-as-picked API calls for a pick job inside a retained, view-less platform fragment,
 * so the outcome survives the pick activity being recreated. MarkPickJobAsPickedAsync calls the
 * docket service once per allocation in parallel. It stores the results, the job and the elapsed
 * time. If a PickDocketActivity is attached when the calls finish, it receives the results or the
 * exception straight away. Otherwise OnActivityCreated delivers the stored outcome once an
 * activity attaches again. The OnAttach overloads and OnDetach keep _pickActivity pointing at the
 * current host.
 */
using System;
using System.Linq;

using Android.OS;
using Task = System.Threading.Tasks.Task;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Microsoft.Extensions.DependencyInjection;

namespace SmartSCAN
{
    public class QueryPickRetainedFragment : Android.App.Fragment
    {
        private SmartSCAN.UIClasses.UIPickJob _pickJob;
        private PickDocketActivity _pickActivity;
        private IResult[] _results;
        /// <summary>
        /// True only after every call has completed; it makes OnActivityCreated replay results in
        /// preference to a stored exception.
        /// </summary>
        private bool _responseReturned;

        private Exception _unhandledException;
        /// <summary>
        /// Time from starting the calls until all of them completed; set only when they all
        /// succeed.
        /// </summary>
        public TimeSpan TaskResponseTime;

        public override void OnAttach(Android.Content.Context ctx)
        {
            base.OnAttach(ctx);
            // Both OnAttach overloads store the host; the cast throws if the host is not a
            // PickDocketActivity.
            _pickActivity = (PickDocketActivity)ctx;
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            _pickActivity = (PickDocketActivity)activity;
        }   

        public override void OnDetach()
        {
            base.OnDetach();
            _pickActivity = null;
        }

        /// <summary>
        /// After recreation, hands a finished outcome to the new activity. If neither flag is set,
        /// the calls are still running or none was made, and delivery is left to
        /// MarkPickJobAsPickedAsync.
        /// </summary>
        public override async void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (_pickActivity != null)
            {
                if (_responseReturned)
                {
                    await _pickActivity.HandlePickResultsAsync(_results, _pickJob);
                }
                else if (_unhandledException != null)
                {
                    _pickActivity.HandleSendMessageException(_unhandledException, "SendPickProductScan", _pickJob?.LicensePlateNumber);
                }
            }            
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this instance and its fields when the activity is recreated, which the replay
            // in OnActivityCreated depends on.
            RetainInstance = true;
        }

        /// <summary>
        /// Clearing these stops a destroyed fragment from replaying an old outcome.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            _pickActivity = null;
            _results = null;
            _unhandledException = null;
        }

        /// <summary>
        /// callingActivity is only used to post work to the UI thread; _pickActivity is the one
        /// that handles the outcome.
        /// </summary>
        public async Task MarkPickJobAsPickedAsync(SmartSCAN.UIClasses.UIPickJob pickJob, Android.App.Activity callingActivity)
        {
            try
            {
                // Each run gets an IDocketService from a new DI scope, which is disposed when the
                // calls end.
                using (var scope = Startup.CreateScope())
                {
                    IDocketService docketApiService = scope.ServiceProvider.GetRequiredService<IDocketService>();
                    // Reset first so that a previous run's outcome cannot be replayed while this
                    // one is in flight.
                    this._responseReturned = false;
                    _unhandledException = null;

                    DebugLogWriter.Instance.WritePickDocketLog("QueryPickRetainedFragment.StartTask - START");
                    var timer = System.Diagnostics.Stopwatch.StartNew();

                    // One call per allocation, all awaited together: results come back in
                    // allocation order, the first failure is rethrown into the catch, and an empty
                    // allocation list completes at once with an empty array.
                    var results = await Task.WhenAll(pickJob.Allocations.Select(a => docketApiService.MarkPickAllocationAsPickedAsync(a.DocketId, a.AllocationId)));
                    this._results = results;
                    this._pickJob = pickJob;
                    TaskResponseTime = timer.Elapsed;
                    // Set after the results and job are stored, so a replay never sees the flag
                    // with stale data.
                    _responseReturned = true;

                    DebugLogWriter.Instance.WritePickDocketLog("QueryPickRetainedFragment.StartTask - Response Returned");

                    // With no activity attached at this moment, delivery waits for
                    // OnActivityCreated.
                    if (_pickActivity != null)
                    {   
                        callingActivity.RunOnUiThread(async () => { await _pickActivity.HandlePickResultsAsync(results, pickJob); });
                    }
                }
            }
            catch (Exception e)
            {
                // Posted to the UI thread; it only clears the dialog if an activity is attached
                // when it runs.
                callingActivity.RunOnUiThread(() => { _pickActivity?.ClearDialogAndEnableScannerExternally(); });                

                if (_pickActivity != null)
                {
                    _pickActivity.HandleSendMessageException(e, "SendPickProductScan", pickJob.LicensePlateNumber);
                }
                else
                {
                    // Stored for OnActivityCreated to report once an activity attaches.
                    _unhandledException = e;
                    DebugLogWriter.Instance.WritePickDocketLog("QueryPickRetainedFragment.StartTask - Unhandled Exception:" + _unhandledException.Message);
                }
            }
        }
    }
}
