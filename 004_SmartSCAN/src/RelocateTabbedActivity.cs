/*
 * Hosts RelocateTabsFragment and shows a "Location Locked" banner driven by the fragment's lock
 * and unlock events. OnCreate adds the fragment on first creation or finds it by tag after
 * recreation. It then subscribes to the fragment's events depending on the fragment's Initialised
 * flags, and OnDestroy detaches them under the same flags. A license plate returned with request
 * code 1 is passed to the fragment asynchronously.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;

namespace SmartSCAN
{
    /// <summary>
    /// Density and screen-size changes are handled in place instead of recreating the activity, so
    /// the fragment reference and banner state are kept.
    /// </summary>
    [Activity(Label = "RelocateTabbedActivity", Theme = "@style/ActivityTheme", ConfigurationChanges = ConfigChanges.Density | ConfigChanges.ScreenSize)]
    public class RelocateTabbedActivity : AppCompatActivity
    {
        private RelocateTabsFragment _relocateTabs;
        private TextView _lockedLocation;

        public Bundle SavedInstanceState;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_relocatetabbed);

            _lockedLocation = FindViewById<TextView>(Resource.Id.lockedLocation)!;
            _lockedLocation.Visibility = Android.Views.ViewStates.Gone;

            SavedInstanceState = savedInstanceState;
            Android.Support.V4.App.FragmentManager fm = SupportFragmentManager;
            // After recreation the fragment manager has already restored the fragment, so it is
            // looked up by tag instead of being added a second time.
            if (savedInstanceState == null)
            {
                _relocateTabs = new RelocateTabsFragment();

                using (Android.Support.V4.App.FragmentTransaction ft = fm.BeginTransaction())
                {
                    ft.Replace(Resource.Id.RelocateTabbedFragmentContainerView, _relocateTabs, "RelocateTabsFragment");
                    ft.Commit();
                }
            }
            else
            {
                _relocateTabs = (RelocateTabsFragment)fm.FindFragmentByTag("RelocateTabsFragment")!;
            }

            // Each handler is attached only when the matching Initialised flag is false, and
            // OnDestroy detaches it only when the flag is true, so the fragment's flags decide
            // both sides.
            if (_relocateTabs is not null)
            {
                if (!_relocateTabs.LocationLockedEventHandlerInitialised)
                {
                    _relocateTabs.LocationLockedEvent += RelocateTabs_LocationLockedEvent;
                }
                if (!_relocateTabs.LocationUnlockedEventHandlerInitialised)
                {
                    _relocateTabs.LocationUnlockedEvent += RelocateTabs_LocationUnlockedEvent;
                }
            }



        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_relocateTabs is not null)
            {

                if (_relocateTabs.LocationLockedEventHandlerInitialised)
                {
                    _relocateTabs.LocationLockedEvent -= RelocateTabs_LocationLockedEvent;
                }
                if (_relocateTabs.LocationUnlockedEventHandlerInitialised)
                {
                    _relocateTabs.LocationUnlockedEvent -= RelocateTabs_LocationUnlockedEvent;
                }
                _relocateTabs = null;
            }
        }

        protected override void OnActivityResult(
              int requestCode,
              [GeneratedEnum] Result resultCode,
              Intent? data
        )
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case 1:
                        {
                            var licensePlate = data!.GetStringExtra("licensePlate");
                            // The fragment's async handler is posted to the UI thread so its
                            // continuations update views there. licensePlate is null if the
                            // returning activity did not set that extra.
                            RunOnUiThread(async () =>
                            {
                                await _relocateTabs.SetLicensePlateSelectedAsync(licensePlate);
                            });
                        }
                        break;
                }
            }


        }


        /// <summary>
        /// A blank location leaves the banner unchanged; otherwise, for example, "A-01" shows
        /// "Location Locked: A-01".
        /// </summary>
        private void RelocateTabs_LocationLockedEvent(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e)
        {
            if (_lockedLocation is not null && !string.IsNullOrWhiteSpace(e.SelectedLocation))
            {
                _lockedLocation.Text = "Location Locked: " + e.SelectedLocation;
                _lockedLocation.Visibility = Android.Views.ViewStates.Visible;
            }
        }

        /// <summary>
        /// Unlocking only hides the banner and leaves its text, which the next lock event
        /// overwrites.
        /// </summary>
        private void RelocateTabs_LocationUnlockedEvent(object sender, EventArgs e)
        {
            if (_lockedLocation is not null)
            {
                _lockedLocation.Visibility = Android.Views.ViewStates.Gone;
            }
        }
    }
}
