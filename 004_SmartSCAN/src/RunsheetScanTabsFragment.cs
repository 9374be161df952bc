/*
 * Shows runsheet scanning and a missing-items list as two activity-backed tabs inside a support
 * fragment. OnCreateView creates a LocalActivityManager and attaches the TabHost to it. It adds
 * the RunsheetScanItemActivity tab and a ManifestMissingItemsActivity tab. It preselects Missing
 * Items when the login response sets LoadViaMissingItems. Each switch to Missing Items asks its
 * activity to re-query missing items. Resume, pause and destroy are passed on to the manager, so
 * the tab activities track the fragment's lifecycle.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;

using Task = System.Threading.Tasks.Task;
using Java.IO;
using Java.Util;

using Fragment = Android.Support.V4.App.Fragment;

namespace SmartSCAN
{
    public class RunsheetScanTabsFragment : Fragment
    {
        /// <summary>
        /// Each tag names its tab spec and is also the key GetActivity uses to find that tab's
        /// activity.
        /// </summary>
        private const string _SCANNING_TAB_TAG = "scanning";
        private const string _MISSING_ITEMS_TAB_TAG = "missing_items";

        private TabHost _tabHost;
        private LocalActivityManager _localActivityManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var fragmentView = inflater.Inflate(Resource.Layout.TabsLayout, container, false);
            // DispatchCreate must run before TabHost.Setup receives the manager; false keeps the
            // manager out of single-activity mode.
            _localActivityManager = new LocalActivityManager(Activity, false);
            _localActivityManager.DispatchCreate(savedInstanceState);

            _tabHost = fragmentView.FindViewById<TabHost>(Android.Resource.Id.TabHost);
            _tabHost.Setup(_localActivityManager);
            // Hooked up before tabs exist, so the preselection of Missing Items below also
            // triggers its query.
            _tabHost.TabChanged += TabHost_TabChangedAsync;

            CreateTab(typeof(RunsheetScanItemActivity), _SCANNING_TAB_TAG, "Scanning", 0);
            // The missing-items tab reuses ManifestMissingItemsActivity, which the handler below
            // casts to.
            CreateTab(typeof(ManifestMissingItemsActivity), _MISSING_ITEMS_TAB_TAG, "Missing Items", 0);

            if (Database.Instance.LoginResponse.LoadViaMissingItems)
            {
                _tabHost.SetCurrentTabByTag(_MISSING_ITEMS_TAB_TAG);
            }

            return _tabHost;
        }

        /// <summary>
        /// Queries on every switch to Missing Items, not just the first, so the list reflects the
        /// latest scans.
        /// </summary>
        private async void TabHost_TabChangedAsync(object sender, TabHost.TabChangeEventArgs e)
        {
            if (e.TabId == _MISSING_ITEMS_TAB_TAG)
            {
                var missingItemsActivity = (ManifestMissingItemsActivity)_localActivityManager.GetActivity(_MISSING_ITEMS_TAB_TAG);
                await missingItemsActivity.QueryMissingItemsAsync();
            }
        }

        /// <summary>
        /// The Intent becomes the tab content, so the manager starts the activity when the tab
        /// needs it.
        /// </summary>
        private void CreateTab(Type activityType, string tag, string label, int drawableId)
        {
            var intent = new Intent(Activity, activityType);
            var spec = _tabHost.NewTabSpec(tag);
            spec.SetIndicator(label);
            spec.SetContent(intent);
            _tabHost.AddTab(spec);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Forwarded after the base call so the visible tab activity resumes with the fragment.
            _localActivityManager.DispatchResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            // false: the hosted activities pause without being marked finishing.
            _localActivityManager.DispatchPause(false);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Ends the hosted activities together with the fragment.
            _localActivityManager.DispatchDestroy(false);
        }

        /// <summary>
        /// Public so the host can switch tabs; choosing Missing Items raises TabChanged and its
        /// query.
        /// </summary>
        public void ShowScanningTab()
        {
            _tabHost.SetCurrentTabByTag(_SCANNING_TAB_TAG);
        }

        public void ShowMissingItemsTab()
        {
            _tabHost.SetCurrentTabByTag(_MISSING_ITEMS_TAB_TAG);
        }
    }
}
