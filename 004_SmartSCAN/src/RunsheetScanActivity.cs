/*
 * Host screen for scanning a runsheet. It shows the current load's number and fleet code, holds
 * the tab fragment, and runs a one-shot timer that switches to the missing-items tab five seconds
 * after it is started. Child screens call ShowScanningTab, StopMissingItemsTimer and
 * StartMissingItemsTimer around each scan. A successful result with request code 13 also opens the
 * missing-items tab.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Support.V7.App;
using VELVATRO.DTO.SmartSCAN.Freight;
using Android.Views;
using VELVATRO.DTO.SmartSCAN;

namespace SmartSCAN
{
    [Activity(Label = "RunsheetScanActivity", Theme = "@style/ActivityTheme")]
    public class RunsheetScanActivity : AppCompatActivity
    {
        private TextView _runsheetNumber;
        private TextView _fleetCode;
        private RunsheetScanTabsFragment _rstf;
        private Timer _missingItemsTimer;
        private TimerCallback _timerDelegate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Keeps the display on while this screen is open.
                Window.AddFlags((WindowManagerFlags.KeepScreenOn));
                SetContentView(Resource.Layout.RunsheetScanLayout);

                _runsheetNumber = FindViewById<TextView>(Resource.Id.runsheetNumber);
                _fleetCode = FindViewById<TextView>(Resource.Id.fleetCode);
                
                // Blank when there is no current load.
                _runsheetNumber.Text = Database.Instance.CurrentLoad?.number ?? "";
                _fleetCode.Text = Database.Instance.CurrentLoad?.fleetCode ?? "";

                var fm = SupportFragmentManager;
                var ft = fm.BeginTransaction();
                _rstf = new RunsheetScanTabsFragment();
                // A new fragment is added on first creation; on re-creation it replaces whatever
                // the container holds.
                if (savedInstanceState == null)
                {
                    ft.Add(Resource.Id.runsheetScanTabsContainer, _rstf).Commit();
                }
                else
                {
                    ft.Replace(Resource.Id.runsheetScanTabsContainer, _rstf).Commit();
                }

                // Created once, so each StartMissingItemsTimer call reuses the same callback.
                _timerDelegate = new TimerCallback(OnTimerTick);
            }
            catch(Exception ex)
            {
                // Setup errors are logged to the server and to the local debug log rather than
                // rethrown.
                var methodName = "RunsheetScanActivity.OnCreate";
                var rest = new RestServiceFunctions();
                rest.LogError(ex, methodName);
                DebugLogWriter.Instance.WriteExceptionLog(methodName, ex);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Tabs switch only for a successful result with request code 13, and only when loading
            // through missing items.
            if (resultCode == Result.Ok && requestCode == 13 && Database.Instance.LoginResponse.LoadViaMissingItems)
            {
                _rstf?.ShowMissingItemsTab();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _rstf = null;
            _runsheetNumber = null;
            _fleetCode = null;
            // Stopping nulls the timer, so a callback that fires afterwards does nothing.
            StopMissingItemsTimer();
            _timerDelegate = null;
        }

        public void UpdateCurrentRunsheetNumber(string runsheetNumber)
        {
            _runsheetNumber.Text = runsheetNumber;
        }

        public void ShowScanningTab()
        {
            _rstf.ShowScanningTab();
        }

        public void ShowMissingItemsTab()
        {
            _rstf.ShowMissingItemsTab();
        }

        public void StartMissingItemsTimer()
        {
            // Fires once after 5000 ms; a period of -1 turns off repeats.
            _missingItemsTimer = new Timer(_timerDelegate, null, 5000, -1);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The null check skips ticks after the timer is stopped, and
        /// the timer is disposed before the tab change is posted to the UI thread.
        /// </summary>
        private void OnTimerTick(object state)
        {
            if (_missingItemsTimer != null)
            {
                StopMissingItemsTimer();
                RunOnUiThread(() => 
                { 
                    _rstf?.ShowMissingItemsTab(); 
                });
            }
        }

        public void StopMissingItemsTimer()
        {
            if (_missingItemsTimer != null)
            {
                // Change(-1, -1) cancels both the due time and the period before disposal.
                _missingItemsTimer.Change(-1, -1);
                _missingItemsTimer.Dispose();
                _missingItemsTimer = null;
            }
        }
    }
}
