/*
 * Hosts the pick-docket tab fragment for one or more docket numbers passed through the launching
 * intent. Callers build that intent with CreateIntent or CreateIntentForGroupPick, and OnCreate
 * reads the same extra keys back. OnCreate then sets the heading and either adds a new
 * PickDocketTabsFragment or, after recreation, finds the existing one by tag. Activity results and
 * tab requests go to that fragment, and back navigation goes through GoBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;

namespace SmartSCAN
{
    [Activity(Label = "PickDocketTabbedActivity", Theme = "@style/ActivityTheme")]
    public class PickDocketTabbedActivity : AppCompatActivity
    {
        PickDocketTabsFragment _pdtf;
        private string[] _docketNumbers;
        private int _docketIdForServices;

        private string _customHeading;


        public Bundle SavedInstanceState;

        /// <summary>
        /// The extra keys written here must match the ones OnCreate reads. The sequence is copied
        /// into an array because the intent extra is stored as a string array.
        /// </summary>
        public static Intent CreateIntent(Context packageContext, IEnumerable<string> docketNumbers, int docketIdForServices = 0, string customHeading = null)
        {
            Intent result = new Android.Content.Intent(packageContext, typeof(PickDocketTabbedActivity));
            result.PutExtra("_docketNumbers", docketNumbers.ToArray());
            result.PutExtra("_docketIdForServices", docketIdForServices);
            result.PutExtra("_customHeading", customHeading);
            return result;
        }

        public static Intent CreateIntentForGroupPick(Context packageContext, IEnumerable<string> docketNumbers, string groupPickLabel)
        {
            // Duplicate docket numbers are removed, and the heading becomes "Group Pick " plus the
            // label; for example, label "7" gives "Group Pick 7".
            return CreateIntent(packageContext, docketNumbers.Distinct(), 0, "Group Pick " + groupPickLabel);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_pickdockettabbed);

            _docketNumbers = Intent.GetStringArrayExtra("_docketNumbers")!;
            _docketIdForServices = Intent.GetIntExtra("_docketIdForServices", 0);
            _customHeading = Intent!.GetStringExtra("_customHeading")!;

            DebugLogWriter.Instance.WriteLog("PickDocketTabbedActivity.OnCreate - DktNum:" + string.Join(", ", _docketNumbers));


            // A blank custom heading falls back to the joined docket numbers; for example,
            // ["A1","B2"] shows "Pick Docket - A1,B2".
            FindViewById<TextView>(Resource.Id.docketTitleViewJob)!.Text = !string.IsNullOrWhiteSpace(_customHeading) ? _customHeading : "Pick Docket - " + string.Join(",", _docketNumbers);
            SavedInstanceState = savedInstanceState;
            Android.Support.V4.App.FragmentManager fm = SupportFragmentManager;
            // On recreation the fragment manager restores the fragment itself, so a new one is
            // added only on first creation. Otherwise the restored instance is looked up by the
            // same tag used in Replace.
            if (savedInstanceState == null)
            {
                _pdtf = new PickDocketTabsFragment(_docketNumbers, _docketIdForServices);
                Android.Support.V4.App.FragmentTransaction ft = fm.BeginTransaction();
                ft.Replace(Resource.Id.docketTabsFragmentView, _pdtf, "PickDocketTabsFragment");
                ft.Commit();
            }
            else
            {
                _pdtf = (PickDocketTabsFragment)fm.FindFragmentByTag("PickDocketTabsFragment")!;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _pdtf = null;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            GoBack(null);
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The fragment's async handler runs inside a UI-thread lambda, so its continuations
            // touch views on the UI thread.
            RunOnUiThread(async () =>
            {
                await _pdtf.HandleActivityResultAsync(requestCode, resultCode, data);

            });

        }

        /// <summary>
        /// With a message, leaving waits until the error dialog's button is pressed; with null or
        /// blank, it happens at once. base.OnBackPressed is called directly so that the overridden
        /// OnBackPressed, which calls this method, is not entered again.
        /// </summary>
        public void GoBack(string errMsg)
        {
            OverridePendingTransition(Resource.Animation.slide_pop_in_left, Resource.Animation.slide_pop_out_right);

            if (!string.IsNullOrWhiteSpace(errMsg))
            {
                HelperFunctions.ShowInfoDialog(this, "Error", errMsg, (sender, e) =>
                {
                    base.OnBackPressed();
                });
                return;
            }

            base.OnBackPressed();
        }

        public void ShowServicesTab()
        {
            _pdtf.ShowServicesTab();
        }

        public void HideTabs()
        {
            _pdtf.HideTabs();
        }


    }
}
