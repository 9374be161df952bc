/*
 * Freight menu page of six buttons. Each button logs its choice through
 * RestServiceFunctions.LogInformation, then opens the matching freight screen with a slide-right
 * transition. Three of the buttons open the same ManifestListActivity and differ only in the
 * boolean extra they set, which tells that screen which list to query. Button references and
 * handlers are wired each time the view is created.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Android.Content;

namespace SmartSCAN
{
	public class FreightMenuFragment : Android.Support.V4.App.Fragment
	{
		private Button _consignmentScanButton;
		private Button _localArrivedButton;
		private Button _loadManifestButton;
		private Button _arriveManifestButton;
		private Button _loadRunsheetButton;
		private Button _dockTakeButton;

		public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			base.OnCreateView(inflater, container, savedInstanceState);
			// attachToRoot is false; the fragment manager adds the returned view to the container.
			View view = inflater.Inflate(Resource.Layout.fragment_menu_freight, container, false);

			DebugLogWriter.Instance.WriteLog("FreightMenuFragment.OnCreateView");

			_consignmentScanButton = view.FindViewById<Button>(Resource.Id.buttonConsignmentBarcodeScan);
			_localArrivedButton = view.FindViewById<Button>(Resource.Id.buttonLocalArrivedFreight);
			_loadManifestButton = view.FindViewById<Button>(Resource.Id.buttonLoadManifest);
			_arriveManifestButton = view.FindViewById<Button>(Resource.Id.buttonArriveManifest);
			_loadRunsheetButton = view.FindViewById<Button>(Resource.Id.buttonLoadRunsheet);
			_dockTakeButton = view.FindViewById<Button>(Resource.Id.buttonDockConsignmentsReceipt);

			// Handlers are attached to the buttons of the freshly inflated view, so each new view
			// gets exactly one set.
			_consignmentScanButton.Click += OnConsignmentScanButtonClick;
			_localArrivedButton.Click += OnLocalArrivedButtonClick;
			_loadManifestButton.Click += OnLoadManifestButtonClick;
			_arriveManifestButton.Click += OnArriveManifestButtonClick;
			_loadRunsheetButton.Click += OnLoadRunsheetButtonClick;
			_dockTakeButton.Click += OnDockTakeButtonClick;


			return view;
		}

		private void OnConsignmentScanButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Scan Consignment - Function selected", false);
			Intent intent = new Intent(Activity, typeof(LabelScanActivity));
			StartActivity(intent);
			// Called right after StartActivity so the custom slide animation applies to this
			// transition.
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnLocalArrivedButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Local Arived - Function selected", false);
			Intent intent = new Intent(Activity, typeof(LocalArrivedActivity));
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnLoadManifestButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Load Manifest - Function selected", false);
			Intent intent = new Intent(Activity, typeof(ManifestListActivity));
			// This key selects departing manifests; the arrive and runsheet buttons set different
			// keys on the same activity.
			intent.PutExtra("_queryDepartingManifests", true);
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnArriveManifestButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Load Manifest - Function selected", false);
			Intent intent = new Intent(Activity, typeof(ManifestListActivity));
			intent.PutExtra("_queryArrivingManifests", true);
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnLoadRunsheetButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Load Runsheet - Function selected", false);
			Intent intent = new Intent(Activity, typeof(ManifestListActivity));
			// The runsheet list uses ManifestListActivity too, selected by this extra.
			intent.PutExtra("_queryLocalRunsheets", true);
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnDockTakeButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Dock Take - Function selected", false);
			Intent intent = new Intent(Activity, typeof(DockTakeActivity));
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}
	}
}
