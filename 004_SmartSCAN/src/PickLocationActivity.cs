/*
 * Android screen that lets the picker choose one pick job from the shared list of possible pick
 * jobs, either by tapping it in a list grouped by storage bin or by scanning a barcode. OnCreate
 * reads the stock barcode and docket numbers from the intent, fills the list and hands
 * QueryBarcode to the base class as the scan handler. A scan is first matched locally against
 * license plate or serial, and otherwise sent to the WMS REST service to be resolved as a
 * location, which narrows the list to that bin. Every successful choice is stored in
 * Database.Instance.SelectedPickJob before finishing with Result.Ok, so the caller reads the
 * selection from there and not from the empty result intent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.WMS;
using SmartSCAN.UIClasses;

namespace SmartSCAN
{
	[Activity(
		Label = "PickLocationActivity",
		Theme = "@style/ActivityTheme")]
	public class PickLocationActivity : ScanEntryActivityBase
	{
		private ImageButton _clearButton;
		private TextView _product;
		private ExpandableListView _listView;
		private PickDetailsAdapter _listAdapter;
		private View _separatorTop;
		private ImageView _responseImage;
		private TextView _responseText;
		private List<UIPickJob> _currentPickJobs;
		
		private string _scannedStockBarcode;
		private string[] _docketNumbers;

		/// <summary>
		/// The extra keys written here must stay identical to those read back in OnCreate.
		/// </summary>
		public static Intent CreateIntent(Context packageContext, string scannedStockBarcode, IEnumerable<string> docketNumbers)
		{
			Intent intent = new Intent(packageContext, typeof(PickLocationActivity));
			
			intent.PutExtra($"_scannedStockBarcode", scannedStockBarcode);
			intent.PutExtra($"_docketNumbers" , docketNumbers.ToArray());

			return intent;
		}
		

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.PickLocation);

			CreateControlObjects();
			InitialiseAbstract(savedInstanceState, QueryBarcode);

			_scannedStockBarcode = Intent.GetStringExtra($"_scannedStockBarcode");
			_docketNumbers = Intent.GetStringArrayExtra($"_docketNumbers"); 
			
			DebugLogWriter.Instance.WriteLog($"PickLocationActivity.OnCreate - _scannedStockBarcode:{_scannedStockBarcode} - docket:{string.Join(", ",_docketNumbers)}");
			
			_listAdapter = new PickDetailsAdapter(this, _listView);
			// Product details are hidden per row because the product is shown once in the header
			// below.
			_listAdapter.HideProductDetails = true;
			_listView.SetAdapter(_listAdapter);
			
			// Set product description by grabbing 1st element
			UIPickJob uiPickJob = Database.Instance.PossiblePickJobs.FirstOrDefault();
			// With no possible pick jobs the header is removed instead of showing an empty
			// product.
			if (uiPickJob != null)
				_product.Text = $"({uiPickJob.ProductCode}) {uiPickJob.ProductDescription}";
			else
				_product.Visibility = ViewStates.Gone;

			// Later scans narrow by assigning a new filtered list, so the shared list in Database
			// is not changed here.
			_currentPickJobs = Database.Instance.PossiblePickJobs;
			_listAdapter.SwapList(CreateLocationDataList());
			_listAdapter.ExpandAllGroups();

			// Default to listview:
			_listView.RequestFocus();
			HideResponseFields();

			// The list is made visible after a 500 ms delay; the change is posted back to the UI
			// thread because views may only be touched there.
			Task.Run(() =>
			{
				Thread.Sleep(500);
				RunOnUiThread(() => { _listView.Visibility = ViewStates.Visible; });
			});
		}

		/// <summary>
		/// Groups jobs by StorageBinFullName in first-seen order, e.g. jobs in bins A, B, A give
		/// two groups: A with 2 jobs, then B with 1.
		/// </summary>
		private List<UIPickJobsByLocation> CreateLocationDataList()
		{
			List<UIPickJobsByLocation> ret = new List<UIPickJobsByLocation>();
			foreach (UIPickJob pickJob in _currentPickJobs)
			{
				UIPickJobsByLocation faultLocation = ret
				                                     .Where(f => f.StorageBinFullName == pickJob.StorageBinFullName)
				                                     .FirstOrDefault();

				if (faultLocation == null)
				{
					faultLocation = new UIPickJobsByLocation();
					faultLocation.StorageBinFullName = pickJob.StorageBinFullName;
					faultLocation.PickJobs = new List<UIPickJob>();
					ret.Add(faultLocation);
				}

				faultLocation.PickJobs.Add(pickJob);
			}

			return ret;
		}

		private void CreateControlObjects()
		{			
			_clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
			// Only clears the entry text; it does not run a query.
			_clearButton.Click += (a, d) =>
			                      {
				                      _barcodeEntry.Text = "";
			                      };

			_product = FindViewById<TextView>(Resource.Id.product);
			_listView = FindViewById<ExpandableListView>(Resource.Id.listview);
			_listView.ChildClick += OnListViewChildClick;
			_separatorTop = FindViewById<View>(Resource.Id.separatorTop);

			_responseImage = FindViewById<ImageView>(Resource.Id.response_image);
			_responseText = FindViewById<TextView>(Resource.Id.response_text);
		}

		/// <summary>
		/// Re-enables the scanner that QueryBarcode disabled once the user dismisses the dialog.
		/// </summary>
		private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
		{
			EnableScanner();
		}

		private async void QueryBarcode()
		{
			string barcode = _barcodeEntry.Text;

			HideSoftInput();
			DisableScanner();
			HideResponseFields();

			DebugLogWriter.Instance.WriteLog("PickLocationActivity.QueryBarcode: " + barcode);
			
			// Check Pick Jobs first for matching LPN:
			UIPickJob pickJobLPN = _currentPickJobs
			                       .Where(pj => (pj.LicensePlateNumber?.Equals(barcode, StringComparison.InvariantCultureIgnoreCase) ?? false) 
			                                    || (pj.Serial?.Equals(barcode, StringComparison.InvariantCultureIgnoreCase) ?? false))
			                       .FirstOrDefault();
			// Matching is case-insensitive on either LicensePlateNumber or Serial; a null field
			// counts as no match and the first match wins.
			if (pickJobLPN != null)
			{
				DebugLogWriter.Instance.WriteLog("PickLocationActivity.QueryBarcode. LicensePlateFound");
				
				Database.Instance.SelectedPickJob = pickJobLPN;
				Intent intent = new Intent();
				SetResult(Result.Ok, intent);
				OverridePendingTransition(Resource.Transition.animate_activity_start,
				                          Resource.Transition.animate_activity_finish);
				Finish();
				return;				
			}
			
			// Not found, query wms to get barcode type for location:
			ShowSearchingDialog();
			DebugLogWriter.Instance.WriteLog("PickLocationActivity.QueryLocationBarcode.");
			
			try
			{
				RestServiceFunctions rest = new RestServiceFunctions();

				DTOCheckWmsLocationResponse response = await rest.CheckWHLocationName(barcode);
				
				// The entry is cleared only after the call returns; on an exception
				// HandleQueryException still sees and logs the scanned text.
				_barcodeEntry.Text = string.Empty;

				// A null response means the service call failed; its last response code is shown
				// in a dialog.
				if (response == null)
				{
					DismissSearchDialog();
					DebugLogWriter.Instance.WriteLog("PickLocationActivity.QueryLocationBarcode. Error:" + rest.LastResponseCode);
					HelperFunctions.ShowInfoDialog(this, "Scan Location Error", "Query Response: " + rest.LastResponseCode,
					                               OkDialogButtonClick);
					EnableScanner();
					return;
				}

				// A zero or negative StorageBinId means the barcode is not a known location.
				if (response.StorageBinId <= 0)
				{
					DismissSearchDialog();
					DebugLogWriter.Instance.WriteLog("PickLocationActivity.QueryLocationBarcode - No location found:" +
					                                 barcode);
					ShowResponseError("No location found.");
					EnableScanner();
					return;
				}

				DismissSearchDialog();
				// Matches by StorageBinId against the current list, which may already be narrowed
				// by an earlier scan. None leaves the screen with an error, one is selected at
				// once, and several replace the list so the picker taps one, e.g. three jobs in
				// the bin show one group of three.
				List<UIPickJob> pickJobs = _currentPickJobs.Where(x => x.StorageBinId == response.StorageBinId).ToList();

				if (!pickJobs.Any())
				{
					ShowResponseError("No pick jobs are allocated to location '" + response.fullName + "'");
				}
				else if (pickJobs.Count == 1)
				{
					Database.Instance.SelectedPickJob = pickJobs.Single();
					Intent intent = new Intent();
					SetResult(Result.Ok, intent);
					OverridePendingTransition(Resource.Transition.animate_activity_start,
					                          Resource.Transition.animate_activity_finish);
					Finish();
				}
				else
				{
					_currentPickJobs = pickJobs;
					_listAdapter.SwapList(CreateLocationDataList());
				}

				// Also reached after Finish in the single-match case.
				EnableScanner();
			}
			catch (Exception ex)
			{
				HandleQueryException(ex);
			}
		}

		private void HandleQueryException(Exception ex)
		{
			PlaySound.PlayNotification(this, Resource.Raw.warning_beep, false);
			DismissSearchDialog();
			// The method name comes from nameof, and the barcode is read before the entry is
			// cleared on the next line.
			string thisMethod = $"PickLocationActivity.{nameof(QueryBarcode)} [{_barcodeEntry.Text}]";
			_barcodeEntry.Text = string.Empty;

			HelperFunctions.HandleQueryException(ex, thisMethod, OkDialogButtonClick, this);
		}

		private void OnListViewChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
		{
			// Group and child positions come from the grouping built by CreateLocationDataList.
			Database.Instance.SelectedPickJob = _listAdapter.GetPickJob(e.GroupPosition, e.ChildPosition);

			RestServiceFunctions rest = new RestServiceFunctions();
			// Records the docket numbers and chosen license plate through the REST service before
			// closing.
			rest.LogInformation($"Pick Location License Select - Dkt#:{string.Join(", ", _docketNumbers)} - " +
			                    "LP Selected:" + Database.Instance.SelectedPickJob.LicensePlateNumber, false);			
			
			Intent intent = new Intent();
			SetResult(Result.Ok, intent);
			OverridePendingTransition(Resource.Transition.animate_activity_start,
			                          Resource.Transition.animate_activity_finish);
			Finish();
		}

		/// <summary>
		/// Shows the error text and icon and plays a warning beep; HideResponseFields undoes this.
		/// </summary>
		private void ShowResponseError(string errorText)
		{
			PlaySound.PlayNotification(this, Resource.Raw.warning_beep, false);

			// Show response fields.
			_responseText.Visibility = ViewStates.Visible;
			_responseText.Text = errorText;
			_responseImage.Visibility = ViewStates.Visible;
			_responseImage.SetImageResource(Resource.Drawable.error);
			HelperFunctions.SetTextColor(_responseText, Resource.Color.error_text_base);

			// Create a top separator location.
			RelativeLayout.LayoutParams separatorParams =
				(Android.Widget.RelativeLayout.LayoutParams) _separatorTop.LayoutParameters;
			// AddRule with Below replaces the earlier Below anchor, so the separator moves under
			// the response text.
			separatorParams.AddRule(LayoutRules.Below, _responseText.Id);
		}

		private void HideResponseFields()
		{
			// Hide response fields.
			_responseText.Visibility = ViewStates.Gone;
			_responseImage.Visibility = ViewStates.Gone;

			// Attach the top separator to barcode entry.
			RelativeLayout.LayoutParams separatorParams =
				(Android.Widget.RelativeLayout.LayoutParams) _separatorTop.LayoutParameters;
			// Anchors the separator back under the barcode entry, the reverse of
			// ShowResponseError.
			separatorParams.AddRule(LayoutRules.Below, _barcodeEntry.Id);

			_responseText.Text = "";
		}
	}
}
