/*
 * Runs a put docket's screens as tabs inside a fragment. Each tab is an activity run by a
 * LocalActivityManager, whose lifecycle follows the fragment's OnCreateView, OnResume, OnPause and
 * OnDestroy. Tabs are built from intents that carry the docket values passed to the constructor.
 * References to the live tab activities are captured only in OnTabChanged, when a tab becomes
 * current, and that is also where the fragment subscribes to their events. Location lock and
 * unlock events from the options tab are relayed to the scanning activity and then re-raised to
 * this fragment's own subscribers. The public methods forward scans and docket data to whichever
 * activities have been captured, and skip those not yet seen.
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
	using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
	using VELVATRO.DTO.SmartSCAN.WMS;

	public class PutDocketTabsFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// These tags serve both to create the tabs and to switch by tag later, so they must match
		/// the tags passed to NewTabSpec.
		/// </summary>
		private const string _SCANNING_TAG = "scanning";
		private const string _OPTIONS_TAG = "options";
		private const string _SERVICES_TAG = "services";
		private const string _ITEMS_TAG = "items";

		private TabHost _tabHost;
		private LocalActivityManager _localActivityManager;

		private PutDocketActivity _putDocketActivity;
		private LockLocationOptionsActivity _optionsActivity;
		private PutDocketItemsActivity _itemsActivity;
		private DocketServiceChargeActivity _docketServiceChargeActivity;

		private View _rootView;

		private string _docketNumber;

		private int _docketId;

		private bool _enableSSCC;

		private string _licensePlate;

		public delegate void LocationLockedEventHandler(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e);

		public event LocationLockedEventHandler LocationLockedEvent;

		public event EventHandler LocationUnlockedEvent;

		/// <summary>
		/// This is true once any handler is attached. The tab activities expose the same kind of
		/// check, and OnTabChanged uses it to avoid attaching a second handler.
		/// </summary>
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

		public event EventHandler DocketReloadRequired;

		public bool DocketReloadRequiredEventHandlerInitialised
		{
			get
			{
				return this.DocketReloadRequired != null;
			}
		}

		private void OnDocketReloadRequired(object sender, EventArgs e)
		{
			this.DocketReloadRequired?.Invoke(sender, e);
		}

		/// <summary>
		/// With this constructor the docket fields keep their defaults (null, 0, false), so tabs
		/// built afterwards carry those values in their intents.
		/// </summary>
		public PutDocketTabsFragment()
		{
		}

		public PutDocketTabsFragment(string docketNumber, int docketId, bool enableSSCC, string licensePlate)
		{
			this._docketNumber = docketNumber;
			this._docketId = docketId;
			this._enableSSCC = enableSSCC;
			this._licensePlate = licensePlate;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Because the instance is retained, a later OnCreateView, for example after rotation,
			// finds the previous manager still set and tears it down first.
			this.RetainInstance = true;

			this._rootView = inflater.Inflate(Resource.Layout.DockedTabsLayout, container, false);

			// On a rebuild, the old hosted activities are destroyed and their stale references
			// dropped; OnTabChanged captures the new ones again.
			if (this._localActivityManager != null)
			{
				this._localActivityManager.DispatchDestroy(false);
				this._putDocketActivity = null;
				this._optionsActivity = null;
				this._itemsActivity = null;
				this._docketServiceChargeActivity = null;
			}

			// The true argument runs the manager in single mode, so only the current tab's
			// activity is kept resumed.
			this._localActivityManager = new LocalActivityManager((Activity)this.Activity, true);
			this._localActivityManager.DispatchCreate(savedInstanceState);

			this._tabHost = _rootView.FindViewById<TabHost>(Android.Resource.Id.TabHost);

			// The tab host must be set up with the manager before intent-based tabs can be added.
			this._tabHost.Setup(this._localActivityManager);

			this._tabHost.TabChanged += this.OnTabChanged;

			RecreateTabs();

			return this._tabHost;
		}

		/// <summary>
		/// Tab order is Scanning, Options, Items, then Services when allowed. Passing false leaves
		/// only Items and, if enabled, Services.
		/// </summary>
		public void RecreateTabs(bool displayScanningTabs = true)
		{
			this._tabHost.ClearAllTabs();

			if (displayScanningTabs)
			{
				// Scanning Tab
				this.CreateScanningTab();

				// Options tab
				this.CreateTab(typeof(LockLocationOptionsActivity), _OPTIONS_TAG, "Options", 0);
			}

			// Docketed Items Tab
			this.CreateTab(typeof(PutDocketItemsActivity), _ITEMS_TAG, "Items", 0);

			// Service Charges
			if (Database.Instance.EntityLevelWmsSettings.AllowServiceChargesOnDevice)
			{
				// The services tab uses its tag "services" as its visible label.
				this.CreateTab(typeof(DocketServiceChargeActivity), _SERVICES_TAG, _SERVICES_TAG, 0);

				// Reduce padding of tab titles
				TabWidget tabWidget = (TabWidget)this._tabHost.FindViewById(Android.Resource.Id.Tabs);
				// Padding is zeroed on every tab indicator, but only when the services tab makes
				// the strip fuller, with up to four tabs.
				for (int index = 0; index < tabWidget.ChildCount; ++index)
				{
					LinearLayout linearLayout = (LinearLayout)tabWidget.GetChildAt(index);
					linearLayout.SetPadding(0, 0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Only the tab strip is hidden; the current tab's content stays visible.
		/// </summary>
		public void HideTabs()
		{
			this._tabHost.TabWidget.Visibility = ViewStates.Gone;
		}

		private void PutDocketActivity_LocationUnlockedEvent(object sender, EventArgs e)
		{
			this._optionsActivity?.ClearSelectedLocation();
		}

		/// <summary>
		/// Order matters: the scanning activity receives the barcode first, then becomes current,
		/// and only then do outside subscribers hear of the lock.
		/// </summary>
		private void Options_LocationLockedEvent(object sender, LockLocationOptionsActivity.LocationLockedEventArgs e)
		{
			this._putDocketActivity?.SetSelectedLocationBarcode(e.LocationBarcode);
			this.ShowScanningTab();
			this.OnLocationLocked(sender, e);
		}

		private void Options_LocationUnlockedEvent(object sender, EventArgs e)
		{
			this._putDocketActivity?.ClearSelectedLocation(false);
			this.OnLocationUnlocked(sender, e);
		}

		private void PutDocketActivity_DocketReloadRequired(object sender, EventArgs e)
		{
			this.OnDocketReloadRequired(sender, e);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
		}

		/// <summary>
		/// Generic tabs receive only the DocketId extra.
		/// </summary>
		private void CreateTab(Type activityType, string tag, string label, int drawableId)
		{
			Intent intent = new Intent(this.Activity, activityType);
			intent.PutExtra("DocketId", _docketId);
			Android.Widget.TabHost.TabSpec spec = this._tabHost.NewTabSpec(tag);
			spec.SetIndicator(label);
			spec.SetContent(intent);
			this._tabHost.AddTab(spec);
		}

		/// <summary>
		/// The scanning tab receives all four constructor values, plus DocketType "Put".
		/// </summary>
		private void CreateScanningTab()
		{
			Intent intent = new Intent(this.Activity, typeof(PutDocketActivity));
			intent.PutExtra("DocketNumber", this._docketNumber);
			intent.PutExtra("DocketId", this._docketId);
			intent.PutExtra("EnableSSCC", this._enableSSCC);
			intent.PutExtra("LicensePlate", this._licensePlate);
			intent.PutExtra("DocketType", "Put");
			Android.Widget.TabHost.TabSpec spec = this._tabHost.NewTabSpec(_SCANNING_TAG);
			spec.SetIndicator("Scanning");
			spec.SetContent(intent);
			this._tabHost.AddTab(spec);
		}

		/// <summary>
		/// GetActivity with the current tag returns the activity behind the newly shown tab. The
		/// Initialised checks ask whether any handler is attached, not specifically this
		/// fragment's, and they stop repeat visits from adding duplicates.
		/// </summary>
		private void OnTabChanged(object sender, TabHost.TabChangeEventArgs e)
		{
			switch (_localActivityManager.GetActivity(this._tabHost.CurrentTabTag))
			{
				case PutDocketActivity putDocketActivity:
					this._putDocketActivity = putDocketActivity;

					if (!this._putDocketActivity.LocationUnLockedEventHandlerInitialised)
					{
						this._putDocketActivity.LocationUnlockedEvent += this.PutDocketActivity_LocationUnlockedEvent;

					}

					if (!this._putDocketActivity.DocketReloadRequiredEventHandlerInitialised)
					{
						this._putDocketActivity.DocketReloadRequired += this.PutDocketActivity_DocketReloadRequired;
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
				case PutDocketItemsActivity putDocketItemsActivity:
					this._itemsActivity = putDocketItemsActivity;
					break;
				case DocketServiceChargeActivity docketServiceChargeActivity:
					this._docketServiceChargeActivity = docketServiceChargeActivity;
					break;
			}

			// Runs after every switch, so leaving Options with invalid settings sends the user
			// straight back.
			this.CheckOptionsTab();
		}

		/// <summary>
		/// This has effect only after the options tab has been shown once. For example, if the
		/// options are invalid and the user taps Items, Items becomes current, this fires, and
		/// Options is selected again.
		/// </summary>
		private void CheckOptionsTab()
		{
			if (this._optionsActivity != null && this._tabHost.CurrentTabTag != _OPTIONS_TAG && !this._optionsActivity.HasValidOptions)
			{
				this._tabHost.SetCurrentTabByTag(_OPTIONS_TAG);
			}
		}

		private void BarcodeScanned(string barcode)
		{
			this._putDocketActivity?.BarcodeScannedFromElsewhere(barcode);
		}

		public void ShowScanningTab()
		{
			if (this._tabHost.CurrentTabTag != _SCANNING_TAG)
			{
				this._tabHost.SetCurrentTabByTag(_SCANNING_TAG);
			}
		}

		public void ShowServicesTab()
		{
			if (this._tabHost.CurrentTabTag != _SERVICES_TAG)
			{
				this._tabHost.SetCurrentTabByTag(_SERVICES_TAG);
			}
		}

		/// <summary>
		/// If the Items or Scanning tab has not yet been current, its reference is null and that
		/// part of the update is skipped.
		/// </summary>
		public void InitialiseDocket(DTOPutDocket docket, IDebtorWmsSettings debtorSettings)
		{
			this._itemsActivity?.UpdatePutawayItems(docket);
			this._putDocketActivity?.InitialiseDocket(docket, debtorSettings);
		}

		public void QueryScannedLicensePlate(string licensePlate)
		{
			this._putDocketActivity?.BarcodeScannedFromElsewhere(licensePlate);
		}

		public async Task ScannedGs1SsccAsync(string sscc)
		{
			await this._putDocketActivity?.QueryGs1DataAsync(sscc);
		}

		public async Task PutProductLicenseSelectedAsync(string ssccBarcode)
		{
			await this._putDocketActivity?.PutProductLicenseSelectedAsync(ssccBarcode);
		}

		public async Task SetPutProductSerialAsync(string serial)
		{
			await this._putDocketActivity?.SetCapturedInwardsSerialAsync(serial);
		}

		public void PutDocketActivityResumeWorkFlow()
		{
			this._putDocketActivity?.ResumeWorkFlow();
		}

		/// <summary>
		/// Resume and pause are forwarded to the hosted activities; false tells the pause call that
		/// they are not finishing.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			this._localActivityManager.DispatchResume();
		}

		public override void OnPause()
		{
			base.OnPause();
			this._localActivityManager.DispatchPause(false);
		}

		/// <summary>
		/// The hosted activities are destroyed first. Handlers are then removed only where some
		/// handler is attached, and every captured reference is cleared.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			this._localActivityManager.DispatchDestroy(false);

			if (this._putDocketActivity != null)
			{
				if (this._putDocketActivity.LocationUnLockedEventHandlerInitialised)
				{
					this._putDocketActivity.LocationUnlockedEvent -= this.PutDocketActivity_LocationUnlockedEvent;
				}

				if (this._putDocketActivity.DocketReloadRequiredEventHandlerInitialised)
				{
					this._putDocketActivity.DocketReloadRequired -= this.PutDocketActivity_DocketReloadRequired;
				}

				this._putDocketActivity = null;
			}

			if (this._optionsActivity != null)
			{
				if (this._optionsActivity.LocationLockedEventHandlerInitialised)
				{
					this._optionsActivity.LocationLockedEvent -= this.Options_LocationLockedEvent;
				}

				if (this._optionsActivity.LocationUnLockedEventHandlerInitialised)
				{
					this._optionsActivity.LocationUnlockedEvent -= this.Options_LocationUnlockedEvent;
				}

				this._optionsActivity = null;
			}

			this._itemsActivity = null;
		}

		public void ShowResponseError(string description)
		{
			this._putDocketActivity?.ShowResponseError(description);
		}
	}
}
