/*
 * Builds the main menu as one flat list of items, shown in a ListView through MenuListAdapter. The
 * sections are added in a fixed order: Freight if freight is licensed, then Warehouse if WMS is
 * licensed, then Other in every case. A section header is an item with only a name, so its resId
 * stays 0 and its intent stays null. A click on an item that has an intent starts that activity
 * and closes this one. OnDestroy releases the adapter and then every item.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Widget;
using Android.Views;


namespace SmartSCAN
{
	/// <summary>
	/// Main menu activity
	/// </summary>
	[Activity(Label = "MainMenuActivity", Theme = "@style/MainMenuTheme", NoHistory = true)]
	public class MainMenuActivity : Activity
	{
		/// <summary>
		/// The adapter is given this same list instance, so items added here are the rows it shows.
		/// </summary>
		private List<MenuListItem> _menuItems;
		private MenuListAdapter _adapter;

		/// <summary>
		/// Event handler for OnCreate event
		/// </summary>
		/// <param name="savedInstanceState">Reference to saved instance data Bundle</param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.SetContentView(Resource.Layout.main_menu_layout);

			// Must be created before the Create*MenuItems calls, because each of them appends to
			// it.
			_menuItems = new List<MenuListItem>();


			// add freight modules
			if (Database.Instance.FreightLicensed)
			{
				CreateFreightMenuItems();
			}

			// add wms modules
			if (Database.Instance.WmsLicensed)
			{
				CreateWmsMenuItems();
			}
			// Added last, so Other always ends the list, whatever the licence flags are.
			CreateOtherMenuItems();



			// Built only after all items are added; later changes to the list would need
			// NotifyDataSetChanged.
			_adapter = new MenuListAdapter(this, _menuItems);

			var listView = FindViewById<ListView>(Resource.Id.main_menu_lv);

			// The handler reads items through the adapter, so the adapter must be set before any
			// click can arrive.
			listView.ItemClick += OnListItemClick;
			listView.Adapter = _adapter;

		}

		private void CreateWmsMenuItems()
		{
			// No resId is set, so it stays 0 and the adapter draws a header row with the name
			// upper-cased. Clicking it does nothing because it has no intent.
			var itemHeader = new MenuListItem();
			itemHeader.name = "Warehouse";
			_menuItems.Add(itemHeader);

			var groupPick = new MenuListItem();
			groupPick.name = "Docket Search";
			groupPick.menuIntent = new Intent(this, typeof(DocketSearchActivity));
			groupPick.resId = Resource.Drawable.barcode_28x28;
			_menuItems.Add(groupPick);

			_menuItems.Add(new MenuListItem { name = "Group Pick", menuIntent = new Intent(this, typeof(Activities.WMS.GroupPickListActivity)), resId = Resource.Drawable.person_28x28 });

			var relocate = new MenuListItem();
			relocate.name = "Relocate";
			relocate.menuIntent = new Intent(this, typeof(RelocateTabbedActivity));
			relocate.resId = Resource.Drawable.relocate_28x28;
			_menuItems.Add(relocate);

			var stockTake = new MenuListItem();
			stockTake.name = "Stock Take";
			stockTake.menuIntent = new Intent(this, typeof(StockTakeJobsListActivity));
			stockTake.resId = Resource.Drawable.stocktake_28x28;
			_menuItems.Add(stockTake);

			_menuItems.Add(new MenuListItem { name = "Replenishment Jobs", menuIntent = new Intent(this, typeof(Activities.WMS.ReplenishmentJobsListActivity)), resId = Resource.Drawable.replenishment_28x28 });

		}
		private void CreateFreightMenuItems()
		{
			var itemHeader = new MenuListItem();
			itemHeader.name = "Freight";
			_menuItems.Add(itemHeader);


			// Both the item and the target activity depend on licence-plate settings read from
			// this singleton.
			var db = Database.Instance;
			// only check if prefix is populated, user can be forced to scan without prefix so license.plate.managment.on will always be on, now
			if (db.IsLicensePlateManagementOn && db.FreightLPNPrefixList.Any())
			{
				var licencePlate = new MenuListItem();
				licencePlate.name = "Apply License Plates";
				licencePlate.resId = Resource.Drawable.labelscan_28x28;
				// Picks which activity the one "Apply License Plates" entry opens, based on
				// whether packages are linked to detail lines.
				if (Database.Instance.LinkBarcodedPackagesToDetailLines)
				{
					licencePlate.menuIntent = new Intent(this, typeof(ApplyLicensePlatesToDetailLinesActivity));

				}
				else
				{
					licencePlate.menuIntent = new Intent(this, typeof(ApplyLicensePlatesActivity));
				}
				_menuItems.Add(licencePlate);
			}

			var barcodeScan = new MenuListItem();
			barcodeScan.name = "Consignment Scan";
			barcodeScan.resId = Resource.Drawable.manifest_28x28;
			barcodeScan.menuIntent = new Intent(this, typeof(LabelScanActivity));
			_menuItems.Add(barcodeScan);

			var manifestLoad = new MenuListItem();
			manifestLoad.name = "Load Manifest";
			manifestLoad.resId = Resource.Drawable.loading_28x28;
			manifestLoad.menuIntent = new Intent(this, typeof(ManifestListActivity));
			// ManifestListActivity is also used by Load Runsheet below, so this extra tells it
			// which list to query.
			manifestLoad.menuIntent.PutExtra("_queryDepartingManifests", true);
			_menuItems.Add(manifestLoad);


			var trailerLoad = new MenuListItem();
			trailerLoad.name = "Load Trailer/Container";
			trailerLoad.resId = Resource.Drawable.loading_28x28;
			trailerLoad.menuIntent = new Intent(this, typeof(TrailerLoadListActivity));
			trailerLoad.menuIntent.PutExtra("_queryDepartingTrailers", true);
			_menuItems.Add(trailerLoad);

			var runsheet = new MenuListItem();
			runsheet.name = "Load Runsheet";
			runsheet.resId = Resource.Drawable.runsheetselect_28x28;
			runsheet.menuIntent = new Intent(this, typeof(ManifestListActivity));
			// Same activity as Load Manifest, but this extra asks it for local runsheets instead.
			runsheet.menuIntent.PutExtra("_queryLocalRunsheets", true);
			_menuItems.Add(runsheet);

			var dockTake = new MenuListItem();
			dockTake.name = "Dock Take";
			dockTake.resId = Resource.Drawable.dock_28x28;
			dockTake.menuIntent = new Intent(this, typeof(DockTakeActivity));
			_menuItems.Add(dockTake);

			var connote = new MenuListItem();

			connote.name = "Connote Search";
			connote.resId = Resource.Drawable.connote_28x28;
			connote.menuIntent = new Intent(this, typeof(ConnoteSearchActivity));
			_menuItems.Add(connote);
		}
		private void CreateOtherMenuItems()
		{
			var itemHeader = new MenuListItem();
			itemHeader.name = "Other";
			_menuItems.Add(itemHeader);

			var about = new MenuListItem();
			about.name = "About";
			about.resId = Resource.Drawable.info_28x28;
			about.menuIntent = new Intent(this, typeof(AboutActivity));
			_menuItems.Add(about);
		}
		/// <summary>
		/// Event handler for OkBackPressed event
		/// </summary>
		public override void OnBackPressed()
		{
			base.OnBackPressed();

			// Called after base.OnBackPressed so the fade replaces the default exit animation.
			this.OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
		}
		/// <summary>
		/// Event handler for OnDestroy event
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (_adapter != null)
			{
				// Dispose also clears the adapter's references to the list and the activity.
				_adapter.Dispose();
				_adapter = null;
			}

			if (_menuItems != null)
			{
				foreach (var menuItem in _menuItems)
				{
					// Each item's Dispose only sets its intent to null.
					menuItem.Dispose();
				}

				// The adapter was disposed first, so it no longer reads this list while it is
				// cleared.
				_menuItems.Clear();
				_menuItems = null;
			}
		}

		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// ensure that idle timeout is reset...
			IdleLogoutMonitor.Instance.ResetAlarm();

			// The clicked position indexes the adapter, which shares _menuItems, so the row and
			// the item always match.
			var item = _adapter[e.Position];

			// Header rows have no intent, so clicks on them are ignored and the menu stays open.
			if (item.menuIntent != null)
			{
				StartActivity(item.menuIntent);

				this.OverridePendingTransition(Resource.Animation.enter_from_right, Resource.Animation.leave_to_left);
				// The menu closes once the chosen module is launched.
				this.Finish();
			}
		}
	}
}
