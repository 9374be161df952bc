/*
 * Other menu page with a single About button. The button logs the choice remotely, then opens
 * AboutActivity with the same slide-right transition as the other menu fragments.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace SmartSCAN
{
	public class OtherMenuFragment : Android.Support.V4.App.Fragment
	{
		private Button _aboutButton;

		public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			base.OnCreateView(inflater, container, savedInstanceState);
			// attachToRoot is false; the returned view is added to the container by the fragment
			// manager.
			View view = inflater.Inflate(Resource.Layout.fragment_menu_other, container, false);

			DebugLogWriter.Instance.WriteLog("OtherMenuFragment.OnCreateView");

			_aboutButton = view.FindViewById<Button>(Resource.Id.buttonAbout);

			_aboutButton.Click += OnAboutButtonClick;

			return view;
		}

		private void OnAboutButtonClick(object sender, EventArgs e)
		{
			var rest = new RestServiceFunctions();
            rest.LogInformation("Open About Screen", false);
			Intent intent = new Intent(Activity, typeof(AboutActivity));
			StartActivity(intent);
			Activity.OverridePendingTransition(Resource.Animation.in_slide_right, Resource.Animation.out_slide_right);
		}
	}
}
