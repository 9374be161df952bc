/*
 * Shows the header of the current manifest, read from Database.Instance.CurrentLoad, and hosts
 * ManifestScanTabsFragment below it for the scanning work. Callers can switch the fragment to its
 * scanning tab, or start a one-shot timer that switches it to the missing-items tab after a delay.
 * The missing-items tab is also shown when an activity started with request code 13 returns Ok and
 * the stored login has LoadViaMissingItems set. OnDestroy stops any pending timer and drops the
 * fragment reference, so a late tick cannot reach the fragment.
 */
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace SmartSCAN
{
    // ManifestScanActivity.cs
    [Activity(Theme = "@style/ActivityTheme", Label = "ManifestScanActivity")]
    public class ManifestScanActivity : AppCompatActivity
    {
        TextView _dateField;
        TextView _manifestFromField;
        TextView _manifestToField;
        TextView _fleetField;
        TextView _trailersField;

        ManifestScanTabsFragment _mstf;
        /// <summary>
        /// Taken from the shared Database in OnCreate and read by DisplayManifestDetails, so
        /// CurrentLoad must be set before this activity starts.
        /// </summary>
        DTOManifest _manifest;

        // Timer Missing Items
        private Timer _missingItemsTimer = null;
        /// <summary>
        /// Built once in OnCreate and reused by every call to StartMissingItemsTimer.
        /// </summary>
        private TimerCallback _timerDelegate;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_manifestscan);

            _manifest = Database.Instance.CurrentLoad;

            // The fields must be looked up here before DisplayManifestDetails writes to them.
            CreateControlObjects();
            DisplayManifestDetails();


            // create the tabs fragment that comprises this activity and place it in the Fragment Manager...
            FragmentManager fragmentManager = SupportFragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();

            // ..set the tabs fragment to be the currently displayed fragment
            _mstf = new ManifestScanTabsFragment();
            // On first creation the tabs fragment is added. On recreation, Replace puts the new
            // fragment in place of the one the system restored.
            if (savedInstanceState == null)
                fragmentTransaction.Add(Resource.Id.pickJobs, _mstf).Commit();
            else
                fragmentTransaction.Replace(Resource.Id.pickJobs, _mstf).Commit();


            _timerDelegate = new TimerCallback(OnTimerTick);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok && requestCode == 13)
            {
                // This reads the stored login, so LoginResponse must still be set at this point;
                // HandleLogout in HomeActivity sets it to null.
                if (Database.Instance.LoginResponse.LoadViaMissingItems)
                {
                    // Show the Missing items
                    _mstf?.ShowMissingItemsTab();
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _manifest = null;
            _mstf = null;

            // Stopping the timer here keeps a pending tick from firing after the screen is gone.
            StopMissingItemsTimer();
            _timerDelegate = null;
        }

        private void CreateControlObjects()
        {
            _dateField = FindViewById<TextView>(Resource.Id.manifestDate);
            _manifestFromField = FindViewById<TextView>(Resource.Id.boundFromField);
            _manifestToField = FindViewById<TextView>(Resource.Id.boundToField);
            _fleetField = FindViewById<TextView>(Resource.Id.manifestFleet);
            _trailersField = FindViewById<TextView>(Resource.Id.manifestTrailers);
        }

        private void DisplayManifestDetails()
        {
            var manifestDescription = FindViewById<TextView>(Resource.Id.manifestDescription);
            manifestDescription.Text = "Manifest - " + _manifest.number;
            _dateField.Text = _manifest.manifestDate;
            _manifestFromField.Text = _manifest.from;
            _manifestToField.Text = _manifest.to;
            _fleetField.Text = _manifest.fleetCode;
            _trailersField.Text = _manifest.trailers;
        }

        public void ShowScanningTab()
        {
            _mstf.ShowScanningTab();
        }

        public void StartMissingItemsTimer()
        {
            // The timer fires once after InboundConsts.TICKS_MILLISECONDS_5_SECS, and a period of
            // -1 (Timeout.Infinite) means it never repeats. Calling this method again replaces the
            // field with a new timer.
            _missingItemsTimer = new Timer(_timerDelegate, null, InboundConsts.TICKS_MILLISECONDS_5_SECS,
                -1);
        }

        /// <summary>
        /// Timer callbacks run on a thread-pool thread, so the tab switch is posted to the UI
        /// thread. The null check skips a tick that arrives after StopMissingItemsTimer has run.
        /// </summary>
        private void OnTimerTick(object state)
        {
            if (_missingItemsTimer != null)
            {
                // Stop timer as event isn't cleared by Dismissing dialog
                StopMissingItemsTimer();

                RunOnUiThread(() =>
                {
                    _mstf?.ShowMissingItemsTab();
                });
            }
        }

        public void StopMissingItemsTimer()
        {
            if (_missingItemsTimer != null)
            {
                // Changing both times to Infinite stops further callbacks before the timer is
                // disposed. Setting the field to null is what OnTimerTick checks.
                _missingItemsTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _missingItemsTimer.Dispose();
                _missingItemsTimer = null;
            }
        }
    }
}
