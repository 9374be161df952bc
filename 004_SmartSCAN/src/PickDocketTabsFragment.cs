/*
 * Hosts the pick-docket scanning activity as a tab inside a retained support fragment, plus a
 * service-charge tab when allowed. The docket numbers and docket ID arrive through the
 * constructor. CreatePickDocketActivityTab hands them to PickDocketActivity.CreateIntent, and
 * CreateTab passes the docket ID as the "DocketId" extra. On a tab change the fragment subscribes
 * to the pick activity's DocketsLoaded event. It renames the current tab to "Items" once every
 * loaded docket has reached at least Picked. Activity results from the host are forwarded to the
 * current pick activity, and lifecycle callbacks are relayed to the LocalActivityManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
using SmartSCAN.UIClasses;
using VELVATRO.DTO.SmartSCAN.WMS;

using Fragment = Android.Support.V4.App.Fragment;

namespace SmartSCAN
{
    public class PickDocketTabsFragment : Fragment
    {
        private const string _SCANNING_TAG = "scanning";
        private const string _SERVICES_TAG = "services";

        private TabHost _tabHost;
        private LocalActivityManager _localActivityManager;

        private string[] _docketNumbers;
        /// <summary>
        /// A value above zero enables the services tab, subject to the entity setting; it is also
        /// passed as the "DocketId" extra and as the flag given to CreateIntent.
        /// </summary>
        private int _docketIdForServices;

        /// <summary>
        /// Leaves both fields at their defaults: the docket ID is 0, so no services tab is created,
        /// and the docket list is null.
        /// </summary>
        public PickDocketTabsFragment()
        {

        }

        /// <summary>
        /// ToArray takes a snapshot, so later changes to the caller's collection do not reach the
        /// tabs.
        /// </summary>
        public PickDocketTabsFragment(IEnumerable<string> docketNumbers, int docketIdForServices)
        {
            _docketNumbers = docketNumbers.ToArray();
            _docketIdForServices = docketIdForServices;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Retained across configuration changes, so the dockets set by the constructor are not
            // lost on rotation.
            RetainInstance = true;
            var fragmentView = inflater.Inflate(Resource.Layout.TabsLayout, container, false);
            // true puts the manager in single-activity mode.
            _localActivityManager = new LocalActivityManager(Activity, true);
            _localActivityManager.DispatchCreate(savedInstanceState);
            
            _tabHost = fragmentView.FindViewById<TabHost>(Android.Resource.Id.TabHost);
            _tabHost.Setup(_localActivityManager);
            _tabHost.TabChanged += TabChangedEvent;

            // The scanning tab is added first, so it becomes tab index 0 and the current tab.
            CreatePickDocketActivityTab();

            // Both conditions must hold: the entity-level WMS setting and a positive docket ID.
            // The services tag doubles as its indicator label.
            if (Database.Instance.EntityLevelWmsSettings.AllowServiceChargesOnDevice && _docketIdForServices > 0)
            {
                CreateTab(typeof(DocketServiceChargeActivity), _SERVICES_TAG, _SERVICES_TAG, 0);
            }
            
            return _tabHost;
        }

        /// <summary>
        /// Runs on every tab change. The as-cast yields null for the services tab, so it subscribes
        /// to DocketsLoaded only when the current tab is a PickDocketActivity whose
        /// IsEventHandlerInitialised is false.
        /// </summary>
        private void TabChangedEvent(Object sender, TabHost.TabChangeEventArgs e)
        {
            var pickDocketActivity = _localActivityManager.GetActivity(_tabHost.CurrentTabTag) as PickDocketActivity;
            if(pickDocketActivity != null && pickDocketActivity.IsEventHandlerInitialised == false)
            {
                pickDocketActivity.DocketsLoaded += PickDocketActivity_DocketsLoaded;
            }            
        }

        /// <summary>
        /// All is true for an empty collection, so a load with no dockets also renames the tab; one
        /// docket below Picked leaves the title unchanged.
        /// </summary>
        private void PickDocketActivity_DocketsLoaded(object sender, IReadOnlyCollection<DTOPickDocket> e)
        {
            //If all dockets are already picked couriers have started scanning and should move the screen on to the items tab.

            if(e.All(docket => docket.Status >= VELVATRO.DTO.SmartSCAN.DocketStatus.Picked))
            {
                //The 2nd item in the tab is its title.
                var tabWidget = _tabHost.FindViewById<TabWidget>(Android.Resource.Id.Tabs);
                // CurrentTab gives the index of the tab being renamed, which is the pick tab that
                // raised the event unless the user has switched since.
                var tabLinearLayout = (LinearLayout)tabWidget.GetChildAt(_tabHost.CurrentTab);
                var titleTab = (TextView)tabLinearLayout.GetChildAt(1);
                titleTab.Text = "Items";
            }
        }

        /// <summary>
        /// Only calls the base; the dockets and ID survive through RetainInstance rather than the
        /// bundle.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Builds the services tab; the hosted activity receives the docket ID under the "DocketId"
        /// intent extra.
        /// </summary>
        private void CreateTab(Type activityType, string tag, string label, int drawableId)
        {
            var intent = new Intent(Activity, activityType);
            intent.PutExtra("DocketId", _docketIdForServices);

            var spec = _tabHost.NewTabSpec(tag);
            spec.SetIndicator(label);
            spec.SetContent(intent);
            _tabHost.AddTab(spec);
        } 

        /// <summary>
        /// Skips the switch when services is already showing, so TabChanged is not raised again.
        /// </summary>
        public void ShowServicesTab()
        {
            if(_tabHost.CurrentTabTag != _SERVICES_TAG)
            {
                _tabHost.SetCurrentTabByTag(_SERVICES_TAG);
            }
        }

        /// <summary>
        /// Forwards the result only when the current tab is a PickDocketActivity; while the
        /// services tab is showing, the result is not passed on.
        /// </summary>
        public async Task HandleActivityResultAsync(int requestCode, Result resultCode, Intent data)
        {
            var pickActivity = _localActivityManager.GetActivity(_tabHost.CurrentTabTag) as PickDocketActivity;
            if (pickActivity != null)
            {
                await pickActivity.HandleActivityResultAsync(requestCode, resultCode, data);
            }
        }

        /// <summary>
        /// Only the tab strip is hidden; the current tab's content stays on screen and tabs can
        /// still be changed in code.
        /// </summary>
        public void HideTabs()
        {
            _tabHost.TabWidget.Visibility = ViewStates.Gone;
        }

        private void CreatePickDocketActivityTab()
        {
            // The third argument tells the pick activity whether a services docket exists, i.e.
            // the ID is above zero.
            var intent = PickDocketActivity.CreateIntent(Activity, _docketNumbers, this._docketIdForServices > 0);

            var spec = _tabHost.NewTabSpec(_SCANNING_TAG);
            spec.SetIndicator("Scanning");
            spec.SetContent(intent);
            _tabHost.AddTab(spec);
        }

        public override void OnResume()
        {
            base.OnResume();
            _localActivityManager.DispatchResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            // false means the hosted activities are pausing, not finishing.
            _localActivityManager.DispatchPause(false);
        }

        /// <summary>
        /// Sends DispatchDestroy, like the other tab fragments, so hosted activities get a
        /// destroy call from here.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            _localActivityManager.DispatchDestroy(false);
        }
    }
}
