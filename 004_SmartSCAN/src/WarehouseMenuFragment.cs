/*
 * Warehouse menu page with two buttons: docket search and relocation. Each button logs its choice
 * through RestServiceFunctions.LogInformation, then opens its screen with a slide-right
 * transition. Handlers are attached to the buttons of each newly inflated view.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Android.Content;

namespace SmartSCAN
{
	public class WarehouseMenuFragment : Android.Support.V4.App.Fragment
	{
		private Button _docketSearchButton;
		private Button _relocateButton;

		public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			base.OnCreateView(inflater, container, savedInstanceState);
			// attachToRoot is false; the fragment manager attaches the returned view.
			View view = inflater.Inflate(Resource.Layout.fragment_menu_warehouse, container, false);

			DebugLogWriter.Instance.WriteLog("WarehouseMenuFragment.OnCreateView");

			_docketSearchButton = view.FindViewById<Button>(Resource.Id.docket_search_button);
			_relocateButton = view.FindViewById<Button>(Resource.Id.relocate_button);

			_docketSearchButton.Click += OnDocketSearchButtonClick;
			_relocateButton.Click += OnRelocateButtonClick;

			return view;
		}

		private void OnDocketSearchButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Open Docket Search", false);
			Intent intent = new Intent(Activity, typeof(DocketSearchActivity));
			StartActivity(intent);
			// Applied right after StartActivity so the slide animation belongs to this transition.
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}

		private void OnRelocateButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Open Relocation", false);
			// Relocation opens RelocateTabbedActivity without extras.
			Intent intent = new Intent(Activity, typeof(RelocateTabbedActivity));
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}
	}
}
