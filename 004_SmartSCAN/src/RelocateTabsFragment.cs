/*
 * Runs a relocation screen as two tabs, Scanning and Options. Each tab is an activity run by a
 * LocalActivityManager, which this fragment drives through its own create, resume, pause and
 * destroy callbacks. Activity references are captured only in OnTabChanged, where the fragment
 * also subscribes to their events. Locking a location on the Options tab hands the bin id and
 * location to the relocate activity, switches to Scanning and re-raises the event. An unlock on
 * either side clears the location held by the other.
 */
namespace SmartSCAN
{
	using System;
	using System.Threading.Tasks;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using VELVATRO.DTO.SmartSCAN;

	public class RelocateTabsFragment : Android.Support.V4.App.Fragment
	{
		private const string _SCANNING_TAG = "scanning";
		private const string _OPTIONS_TAG = "options";
		
		private TabHost _tabHost;
		private LocalActivityManager _localActivityManager;
		private RelocateActivity _relocateActivity;
		private LockLocationOptionsActivity _optionsActivity;
		/// <summary>
		/// The OnDestroy guard on removing the options handlers reads this flag.
		/// </summary>
		private bool _optionEventsInitialised;

		public delegate void LocationLockedEventHandler(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e);
		
		public event LocationLockedEventHandler LocationLockedEvent;
		
		public event EventHandler LocationUnlockedEvent;

		public bool LocationLockedEventHandlerInitialised
		{
			get
			{
				return this.LocationLockedEvent != null;
			}
		}

		public bool LocationUnlockedEventHandlerInitialised
		{
			get
			{
				return this.LocationUnlockedEvent != null;
			}
		}

		private void OnLocationLocked(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e)
		{
			this.LocationLockedEvent?.Invoke(sender, e);
		}

		private void OnLocationUnlocked(object sender, EventArgs e)
		{
			this.LocationUnlockedEvent?.Invoke(sender, e);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Kept across configuration changes, so this fragment and its event subscribers
			// survive a rotation; the tab host and its activities are rebuilt.
			this.RetainInstance = true;

			// A manager left from an earlier view is torn down, and its activity references
			// dropped, before a new one is built.
			if (this._localActivityManager != null)
			{
				this._localActivityManager.DispatchDestroy(false);
				this._relocateActivity = null;
				this._optionsActivity = null;
			}

			View tabView = inflater.Inflate(Resource.Layout.DockedTabsLayout, container, false);

			// Single mode keeps only the current tab's activity resumed.
			this._localActivityManager = new LocalActivityManager((Activity)this.Activity, true);
			this._localActivityManager.DispatchCreate(savedInstanceState);

			this._tabHost = tabView.FindViewById<TabHost>(Android.Resource.Id.TabHost);

			this._tabHost.Setup(this._localActivityManager);

			this._tabHost.TabChanged += this.OnTabChanged;

			// Scanning Tab
			this.CreateRelocateActivityTab();

			// Options tab
			this.CreateTab(typeof(LockLocationOptionsActivity), _OPTIONS_TAG, "Options", 0);

			// The returned view is the tab host found inside the inflated layout.
			return this._tabHost;
		}

		public override void OnResume()
		{
			base.OnResume();
			// Hosted activities follow the fragment through resume and pause; false means they are
			// not finishing.
			this._localActivityManager.DispatchResume();
		}

		public override void OnPause()
		{
			base.OnPause();
			this._localActivityManager.DispatchPause(false);
		}

		/// <summary>
		/// The relocate handler is removed only if some handler is attached. The options handlers
		/// are removed only when _optionEventsInitialised is set and the options activity was
		/// captured.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			this._localActivityManager.DispatchDestroy(false);

			if (this._relocateActivity != null)
			{
				if (this._relocateActivity.LocationUnLockedEventHandlerInitialised)
				{
					this._relocateActivity.LocationUnlockedEvent -= this.RelocateActivity_LocationUnlockedEvent;
				}

				this._relocateActivity = null;
			}

			if (this._optionEventsInitialised && this._optionsActivity != null)
			{
				this._optionsActivity.LocationLockedEvent -= this.Options_LocationLockedEvent;
				this._optionsActivity.LocationUnlockedEvent -= this.Options_LocationUnlockedEvent;
			}

			this._optionsActivity = null;

		}

		/// <summary>
		/// _relocateActivity is set only once the Scanning tab has been current in OnTabChanged.
		/// </summary>
		public async Task SetLicensePlateSelectedAsync(string licensePlateNumber)
		{
			await this._relocateActivity.SetSelectedLicensePlateAsync(licensePlateNumber);
		}

		private void OnTabChanged(object sender, TabHost.TabChangeEventArgs e)
		{
			// The activity behind the newly current tab decides which reference is captured and
			// which events are subscribed.
			switch (_localActivityManager.GetActivity(this._tabHost.CurrentTabTag))
			{
				case RelocateActivity relocateActivity:
					this._relocateActivity = relocateActivity;

					if (!this._relocateActivity.LocationUnLockedEventHandlerInitialised)
					{
						this._relocateActivity.LocationUnlockedEvent += this.RelocateActivity_LocationUnlockedEvent;
					}

					break;
				case LockLocationOptionsActivity optionsActivity:

					this._optionsActivity = optionsActivity;

					if (!this._optionsActivity.LocationLockedEventHandlerInitialised)
					{
						this._optionsActivity.LocationLockedEvent += this.Options_LocationLockedEvent;
					}

					if (!this._optionsActivity.LocationUnLockedEventHandlerInitialised)
					{
						this._optionsActivity.LocationUnlockedEvent += this.Options_LocationUnlockedEvent;
					}

					break;
			}

			// Runs after every tab change, so Options keeps focus while its settings are invalid.
			this.CheckOptionsTab();
		}

		private void RelocateActivity_LocationUnlockedEvent(object sender, EventArgs e)
		{
			this._optionsActivity?.ClearSelectedLocation();
		}

		/// <summary>
		/// The relocate activity receives the bin id and location object from the event, rather
		/// than a barcode; it then becomes current before outside subscribers are told.
		/// </summary>
		private void Options_LocationLockedEvent(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e)
		{
			this._relocateActivity?.SetSelectedLocationBarcode(e.BinId, e.SelectedLocation);
			this.ShowScanningTab();
			this.OnLocationLocked(sender, e);
		}

		/// <summary>
		/// The relocate activity's location is cleared before the unlock is re-raised.
		/// </summary>
		private void Options_LocationUnlockedEvent(object sender, EventArgs e)
		{
			this._relocateActivity?.ClearSelectedLocation(false);
			this.OnLocationUnlocked(sender, e);
		}

		/// <summary>
		/// No extras are added, so the options activity starts without docket data.
		/// </summary>
		private void CreateTab(Type activityType, string tag, string label, int drawableId)
		{
			Intent intent = new Intent(this.Activity, activityType);
			Android.Widget.TabHost.TabSpec spec = this._tabHost.NewTabSpec(tag);
			spec.SetIndicator(label);
			spec.SetContent(intent);
			this._tabHost.AddTab(spec);
		}

		private void CreateRelocateActivityTab()
		{
			Intent intent = new Intent(this.Activity, typeof(RelocateActivity));
			Android.Widget.TabHost.TabSpec spec = this._tabHost.NewTabSpec(_SCANNING_TAG);
			spec.SetIndicator("Scanning");
			spec.SetContent(intent);
			this._tabHost.AddTab(spec);
		}

		private void CheckOptionsTab()
		{
			// This applies only once the Options tab has been shown and captured; until then, any
			// tab can stay current.
			if (this._optionsActivity != null && this._tabHost.CurrentTabTag != _OPTIONS_TAG && !this._optionsActivity.HasValidOptions)
			{
				this._tabHost.SetCurrentTabByTag(_OPTIONS_TAG);
			}
		}

		private void ShowScanningTab()
		{
			// The check skips reselecting a tab that is already current.
			if (this._tabHost.CurrentTabTag != _SCANNING_TAG)
			{
				this._tabHost.SetCurrentTabByTag(_SCANNING_TAG);
			}
		}
	}
}
