using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
	/// <summary>
	/// Class TrailerLoadListActivity
	/// </summary>
	[Activity(Label = "TrailerLoadListActivity", Theme = "@style/ActivityTheme")]
	public class TrailerLoadListActivity : ScanEntryActivityBase
	{
		/// <summary>
		/// Starts true so the first OnStart loads the list; it is cleared at once so later restarts
		/// keep the current list rather than querying again.
		/// </summary>
		private bool _firstDisplay = true;
		private ListView _searchList;
		private ImageButton _clearButton;
		/// <summary>
		/// Set from the "_queryDepartingTrailers" extra; true fetches departing loads from the
		/// server, false shows the locally held search list.
		/// </summary>
		private bool _queryDepartingTrailers;
		/// <summary>
		/// Set from the "_fromConsignmentScan" extra; true makes a pick return Result.Ok to the
		/// caller instead of opening TrailerLoadScanActivity.
		/// </summary>
		private bool _fromConsignmentScan;

		private TrailerLoadListAdapter _searchListAdapter
		{
			get
			{
				return _searchList?.Adapter as TrailerLoadListAdapter;
			}
		}

		/// <summary>
		/// Event handler for OnCreate event
		/// </summary>
		/// <param name="savedInstanceState">Reference to saved instance data Bundle</param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.trailer_load_list_layout);

			_queryDepartingTrailers = Intent.GetBooleanExtra("_queryDepartingTrailers", false);
			_fromConsignmentScan = Intent.GetBooleanExtra("_fromConsignmentScan", false);

			this.InitialiseAbstract(savedInstanceState, QueryBarcode);

			_searchList = FindViewById<ListView>(Resource.Id.searchlist);
			_searchList.ItemClick += OnListItemClick;

			_clearButton = FindViewById<ImageButton>(Resource.Id.clear_scan_data_btn);
			_clearButton.Click += ((a, d) =>
			{
				this._barcodeEntry.Text = "";
				this.QueryBarcode();
			});

			// Kept hidden until a list is shown, so no text can be filtered against an empty list.
			_barcodeEntry.Visibility = ViewStates.Gone;
		}
		/// <summary>
		/// Event handler for OnDestroy event
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			this.DestoryAbstract();
			_searchList.Adapter?.Dispose();
		}

		/// <summary>
		/// Event handler for OnStart event
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			if (_firstDisplay)
			{
				_firstDisplay = false;

				// The delay runs off the UI thread, but QuerySelectedData touches views, so it has
				// to be marshalled back with RunOnUiThread.
				Task.Run(async () =>
				{
					// give time for activity animation to complete before downloading
					await Task.Delay(500);

					this.RunOnUiThread(this.QuerySelectedData);
				});
			}
		}
		private void QuerySelectedData()
		{
			if (_queryDepartingTrailers)
			{
				this.FindViewById<TextView>(Resource.Id.trailer_load_list_heading_tv).Text = "Select Departing Load";
				QueryTrailerLoadList(true);
			}
			else
			{
				// The local list is shown without a server call, so the scanner is not disabled
				// and no searching dialog is shown here.
				_searchList.Adapter = new TrailerLoadListAdapter(this, Database.Instance.TrailerLoadSearchList);
				_barcodeEntry.Visibility = ViewStates.Visible;
			}
		}
		/// <summary>
		/// Querys the Trailer/Container LIst
		/// </summary>
		/// <param name="departing">true for departing, false for loaded</param>
		private async void QueryTrailerLoadList(bool departing)
		{
			DebugLogWriter.Instance.WriteLog("TrailerLoadListActivity.QueryTrailerLoadList. Departing:" + departing.ToString());
			this.ShowSearchingDialog();
			// The scanner stays off until a list arrives or an error dialog's OK button is
			// pressed, so scans cannot filter a list that is still loading.
			this.DisableScanner();

			string function = "QueryTrailerLoadList. Departing:" + departing.ToString();

			try
			{
				// use this to get response code and reason after call
				RestServiceFunctions rest = new RestServiceFunctions();

				var list = await rest.QueryTrailerLoadList(departing);

				HandleQueryResponse(rest, list, function);

				this.HideSoftInput();

			}
			catch (Exception ex)
			{
				HandleQueryListException(ex, function);
			}
		}
		/// <summary>
		/// Handles the query response
		/// </summary>
		/// <param name="rest">reference to rest service object</param>
		/// <param name="list">The trailer load list</param>
		/// <param name="function">Name of function calling</param>
		private void HandleQueryResponse(RestServiceFunctions rest, List<DTOTrailerLoad> list, string function)
		{
			this.DismissSearchDialog();

			// A null list means the call failed, and the response code and reason are shown. The
			// old adapter is kept and the entry stays hidden.
			if (list == null)
			{
				DebugLogWriter.Instance.WriteLog("TrailerLoadListActivity." + function + " - RESEPOSNE IS NULL");
				string reason = string.Format("Response Code:{0}{2}Reason:{1}", rest.LastResponseCode, rest.LastResponseReason, System.Environment.NewLine);
				HelperFunctions.ShowInfoDialog(this, "Query Error", reason, OkDialogButtonClick);

				return;
			}
			// clear any existing adapter
			_searchList.Adapter?.Dispose();

			// An empty but non-null list is still shown as an empty adapter.
			_searchList.Adapter = new TrailerLoadListAdapter(this, list);

			this.EnableScanner();

			_barcodeEntry.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// Ok dialog button click handler - re-enables the scanner
		/// </summary>
		/// <param name="sender">Reference to sender</param>
		/// <param name="args">Reeference to dialog click event args</param>
		private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
		{
			EnableScanner();
		}

		/// <summary>
		/// Handles the query exception
		/// </summary>
		/// <param name="ex">The thrown exception</param>
		/// <param name="function">Name of calling function</param>
		private void HandleQueryListException(Exception ex, string function)
		{
			PlaySound.PlayNotification(this, Resource.Raw.loadunsuccesful, false);
			DismissSearchDialog();

			// This prefix ends up in the log text and does not match this class's name.
			string info = "RunsheetSelectActivity." + function;

			HelperFunctions.HandleQueryException(ex, info, OkDialogButtonClick, this);
		}

		/// <summary>
		/// Event handler for OnItemClick event on ListView
		/// </summary>
		/// <param name="sender">Reference to sender</param>
		/// <param name="e">Reference to item click event args</param>
		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// have to look up by index here as the selected index is set by the touch in the ListView and may be outdated
			Database.Instance.CurrentTrailerLoad = _searchListAdapter?[e.Position];

			if (_fromConsignmentScan)
			{
				// The result carries no data; the caller reads the chosen load from
				// Database.Instance.CurrentTrailerLoad.
				SetResult(Result.Ok, null);
			}
			else
			{
				StartActivity(new Intent(this, typeof(TrailerLoadScanActivity)));
			}

			this.OverridePendingTransition(Resource.Animation.enter_from_right, Resource.Animation.leave_to_left);
			// Finish is called on both paths, so this screen never stays on the back stack.
			this.Finish();
		}

		private void QueryBarcode()
		{
			HideSoftInput();
			string text = _barcodeEntry.Text;
			// Does nothing while no adapter is set, for example before the first query finishes.
			this._searchListAdapter?.FilterListByText(text);
		}

	}
}
