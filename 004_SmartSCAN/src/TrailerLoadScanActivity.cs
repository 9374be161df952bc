/*
 * Host screen for scanning a trailer load. It shows the current trailer load's header, holds the
 * tab fragment, and runs the same five-second one-shot timer that opens the missing-items tab.
 * DisplayTrailerLoadDetails picks which trailer fields to show from the load type and from which
 * trailer values are set. Child screens drive the tabs and the timer through ShowScanningTab,
 * StartMissingItemsTimer and StopMissingItemsTimer. A successful result with request code 13 also
 * opens the missing-items tab.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Support.V7.App;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN;

namespace SmartSCAN
{
    [Activity(Label = "TrailerLoadScanActivity", Theme = "@style/ActivityTheme")]
    public class TrailerLoadScanActivity : AppCompatActivity
    {
        private TextView _dateField;
        private TextView _trailerLoadFromField;
        private TextView _trailerLoadToField;
        private LinearLayout _trailerLoadTrailersLayout; //For the "Trailers" string
        private TextView _trailer1Field;
        private TextView _trailer2Field;
        private TextView _trailerSetPoint1Field;
        private TextView _trailerSetPoint2Field;
        private LinearLayout _trailerLoadNameLayout; //Name prefix hidden or shown togther
        private TextView _trailerLoadNameField;
        private TrailerLoadScanTabsFragment _tlstf;
        /// <summary>
        /// Taken once from the shared database at creation and read by DisplayTrailerLoadDetails.
        /// </summary>
        private DTOTrailerLoad _trailerLoad;
        private Timer _missingItemsTimer;
        private TimerCallback _timerDelegate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.TrailerLoadScanLayout);

            // Must be set before DisplayTrailerLoadDetails, which reads it.
            _trailerLoad = Database.Instance.CurrentTrailerLoad;

            CreateControlObjects();
            DisplayTrailerLoadDetails();

            var fm = SupportFragmentManager;
            var ft = fm.BeginTransaction();
            _tlstf = new TrailerLoadScanTabsFragment();
            // A new fragment is added on first creation; on re-creation it replaces whatever the
            // container holds.
            if (savedInstanceState == null)
            {
                ft.Add(Resource.Id.trailerLoadScanTabsContainer, _tlstf).Commit();
            }
            else
            {
                ft.Replace(Resource.Id.trailerLoadScanTabsContainer, _tlstf).Commit();
            }

            // Created once, so each StartMissingItemsTimer call reuses the same callback.
            _timerDelegate = new TimerCallback(OnTimerTick);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Tabs switch only for a successful result with request code 13, and only when loading
            // through missing items.
            if (resultCode == Result.Ok && requestCode == 13 && Database.Instance.LoginResponse.LoadViaMissingItems)
            {
                _tlstf?.ShowMissingItemsTab();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _trailerLoad = null;
            _tlstf = null;
            // Stopping nulls the timer, so a callback that fires afterwards does nothing.
            StopMissingItemsTimer();
            _timerDelegate = null;
        }

        private void CreateControlObjects()
        {
            _dateField = FindViewById<TextView>(Resource.Id.trailerLoadDate);
            _trailerLoadFromField = FindViewById<TextView>(Resource.Id.trailerLoadFromField);
            _trailerLoadToField = FindViewById<TextView>(Resource.Id.trailerLoadToField);
            _trailerLoadTrailersLayout = FindViewById<LinearLayout>(Resource.Id.trailerLoadTrailersLayout);
            _trailer1Field = FindViewById<TextView>(Resource.Id.trailerLoadTrailer1);
            _trailer2Field = FindViewById<TextView>(Resource.Id.trailerLoadTrailer2);
            _trailerSetPoint1Field = FindViewById<TextView>(Resource.Id.trailerLoadTrailerSetPoint1);
            _trailerSetPoint2Field = FindViewById<TextView>(Resource.Id.trailerLoadTrailerSetPoint2);
            _trailerLoadNameLayout = FindViewById<LinearLayout>(Resource.Id.trailerLoadNameLayout);
            _trailerLoadNameField = FindViewById<TextView>(Resource.Id.trailerLoadName);
        }

        /// <summary>
        /// Fills the header. The title joins the resolved load type name and the load number with "
        /// - ", and the trailer text follows one of three cases chosen below.
        /// </summary>
        private void DisplayTrailerLoadDetails()
        {
            var runsheetTitle = FindViewById<TextView>(Resource.Id.titleTextview);
            runsheetTitle.Text = HelperFunctions.ResolveLoadTypeName(_trailerLoad.LoadType) + " - " + _trailerLoad.number;
            // True only when both trailer values are blank, in which case the combined trailers
            // string is shown instead.
            var trailersIsEmpty = string.IsNullOrWhiteSpace(_trailerLoad.Trailer1) && string.IsNullOrWhiteSpace(_trailerLoad.Trailer2);

            // Manual loads hide the whole trailers row, even when trailer values exist.
            if (_trailerLoad.LoadType == DTOTrailerLoadType.LoadType.Manual)
            {
                _trailerLoadTrailersLayout.Visibility = ViewStates.Gone;
            }
            else if (trailersIsEmpty)
            {
                // With no separate trailers, the combined string goes in the first field, and the
                // second trailer and both set points are hidden.
                _trailer1Field.Text = _trailerLoad.trailers;
                _trailer2Field.Visibility = ViewStates.Gone;
                _trailerSetPoint1Field.Visibility = ViewStates.Gone;
                _trailerSetPoint2Field.Visibility = ViewStates.Gone;
            }
            else
            {
                // Example: Trailer1 "T1" with set point "-18" and Trailer2 "T2" without one give
                // the texts "T1", " (-18°C)" and ", T2", and the second set point is hidden.
                _trailer1Field.Text = _trailerLoad.Trailer1;

                if (string.IsNullOrWhiteSpace(_trailerLoad.Trailer1SetPoint))
                {
                    _trailerSetPoint1Field.Visibility = ViewStates.Gone;
                }
                else
                {
                    _trailerSetPoint1Field.Text = " (" + _trailerLoad.Trailer1SetPoint + "°C)";
                }

                // A blank Trailer2 hides its set point too, even when one is set.
                if (string.IsNullOrWhiteSpace(_trailerLoad.Trailer2))
                {
                    _trailer2Field.Visibility = ViewStates.Gone;
                    _trailerSetPoint2Field.Visibility = ViewStates.Gone;
                }
                else
                {
                    // The leading comma separates this text from the first trailer's text.
                    _trailer2Field.Text = ", " + _trailerLoad.Trailer2;

                    if (string.IsNullOrWhiteSpace(_trailerLoad.Trailer2SetPoint))
                    {
                        _trailerSetPoint2Field.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _trailerSetPoint2Field.Text = " (" + _trailerLoad.Trailer2SetPoint + "°C)";
                    }
                }
            }

            // Date, origin and destination are shown as given, with no formatting.
            _dateField.Text = _trailerLoad.trailerLoadDate;
            _trailerLoadFromField.Text = _trailerLoad.from;
            _trailerLoadToField.Text = _trailerLoad.to;

            // A blank name hides the whole name row, prefix included.
            if (string.IsNullOrWhiteSpace(_trailerLoad.LoadName))
            {
                _trailerLoadNameLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                //Note that both the prefix and the name is hidden together if
                //no name exists
                _trailerLoadNameField.Text = _trailerLoad.LoadName;
            }
        }

        public void ShowScanningTab()
        {
            _tlstf.ShowScanningTab();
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
                    _tlstf?.ShowMissingItemsTab(); 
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
