/*
 * Shows the current stock take job's remaining locations and handles barcodes that are scanned or
 * typed while the job is open. On start it reads the job from the shared Database singleton, takes
 * its locations from the job or from the server, and puts their names in an expandable list
 * adapter. A barcode that matches a location's barcode or name leads to a confirmation dialog and
 * then a server call; on success the location is removed from the list and recorded in the file
 * store. Any other barcode is looked up as stock or as a license plate. The stock found, the
 * observable stock and the product UOMs are stored on Database before StockTakeActivity is opened.
 * While a query runs, the scanner is disabled and a progress dialog is shown; the result handlers
 * and dialog buttons turn the scanner back on.
 */
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.WMS;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses;
using Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;
using Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes.DTClasses.GetObservableStock;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates;
using Obdero.Client.Infrastructure.Services.Api.Products;
using System.Threading.Tasks;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes;
using static Android.Views.View;
using static SmartSCAN.RestServiceFunctions;

namespace SmartSCAN
{
	[Activity(Label = "StockTakeJobActivity", Theme = "@style/ActivityTheme")]
	public class StockTakeJobActivity : Activity
	{
		/// <summary>
		/// Timestamp text that is written when the searching dialog opens and reset to empty when
		/// the user cancels that dialog.
		/// </summary>
		private string _searchDate = "";

		private EditText _barcodeEntry;
		private TextView _customerLabel;
		private TextView _customer;
		private ImageButton _clearButton;
		private TextView _responseText;
		private ImageView _responseImage;
		private View _separatorTop;
		private ExpandableListView _locationExpandableList;
		/// <summary>
		/// Copied from Database.CurrentStockTakeJob each time DisplayStockTakeJobAsync runs; used
		/// for logging, server calls and the intent to StockTakeActivity.
		/// </summary>
		private int _jobId;
		private string _jobNumber;
		/// <summary>
		/// Location matched by the most recent barcode, set in QueryBarcode and read later by the
		/// dialog handlers that confirm or complete it.
		/// </summary>
		private DTOStockTakeLocation _scannedLocation;
		/// <summary>
		/// Holds the names of locations still to be completed; LocationExists and RemoveLocation
		/// keep it in step with completions, and RowCount feeds the status messages.
		/// </summary>
		private StockTakeExpandableLocationsAdapter _jobExpandableLocationsAdapter;
		private Database _db;
		/// <summary>
		/// DI scope created in OnCreate and disposed in OnDestroy, so the services below live
		/// exactly as long as this activity.
		/// </summary>
		private IServiceScope _scope;
		private ILicensePlateService _licensePlateService;
		private IProductService _productService;
		private IStockService _stockService;
		private IStocktakeService _stocktakeService;

		/// <summary>
		/// Null whenever no searching dialog is open; DismissSeachDialog resets it so a later show
		/// starts fresh.
		/// </summary>
		private ProgressDialog _searchingDialog;


		/// <summary>
		/// The layout must be set before CreateControlObjects looks up the views, and
		/// HideResponseFields needs those views to exist.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.stocktake_job);
			//Create context scope
			_scope = Startup.CreateScope();
			_licensePlateService = _scope.ServiceProvider.GetRequiredService<ILicensePlateService>();
			// GetService returns null rather than throwing if IProductService is not registered,
			// unlike the GetRequiredService calls around it.
			_productService = _scope.ServiceProvider.GetService<IProductService>();
			_stockService = _scope.ServiceProvider.GetRequiredService<IStockService>();
			_stocktakeService = _scope.ServiceProvider.GetRequiredService<IStocktakeService>();
			_db = Database.Instance;
			CreateControlObjects();
			HideResponseFields();
		}

		/// <summary>
		/// Logs the job number as closed, then releases the adapter and the DI scope created in
		/// OnCreate.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			_db = null;
			RestServiceFunctions rest = new RestServiceFunctions();
			rest.LogInformation("Stock Take Job Closed - Stk#:" + _jobNumber, false);
			_scannedLocation = null;
			if (_jobExpandableLocationsAdapter != null)
			{
				_jobExpandableLocationsAdapter.Dispose();
				_jobExpandableLocationsAdapter = null;
			}
			//release context scope
			_scope.Dispose();
		}

		/// <summary>
		/// Runs every time the activity becomes visible, including on return from
		/// StockTakeActivity, so the title, customer and location list are rebuilt from Database
		/// with a new adapter each time.
		/// </summary>
		protected override async void OnStart()
		{
			base.OnStart();
			IdleLogoutMonitor.Instance.ResetAlarm();
			await DisplayStockTakeJobAsync();
		}

		/// <summary>
		/// Network and scan callbacks are registered here and unregistered in OnPause, so scans are
		/// handled only while this activity is in the foreground.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
			NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);
			if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
			{
				HelperFunctions.RegisterSuccessfulScan(ProcessScannedBarcode);
				HelperFunctions.EnableScannerAsync(nameof(StockTakeJobActivity) + ".OnResume", this, _barcodeEntry);
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			NetworkStateReceiver.Instance.UnregisterConnectionChange();
			if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
			{
				HelperFunctions.UnregisterSuccessfulScan();
				HelperFunctions.DisableScannerAsync(nameof(StockTakeJobActivity) + ".OnPause");
			}
		}

		/// <summary>
		/// Does nothing unless scanning is allowed and a built-in scanner exists; used to stop new
		/// scans while a query or dialog is active.
		/// </summary>
		protected void DisableScanner()
		{
			if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
			{
				HelperFunctions.DisableScannerAsync($"{nameof(StockTakeJobActivity)}.DisableScanner");
			}
		}

		/// <summary>
		/// Unlike OnResume, this passes no activity or entry field to the scanner helper.
		/// </summary>
		protected void EnableScanner()
		{
			if (HelperFunctions.IsScanningAllowed && HelperFunctions.HasBuiltinScanner)
			{
				HelperFunctions.EnableScannerAsync($"{nameof(StockTakeJobActivity)}.EnableScanner", null, null);
			}
		}

		/// <summary>
		/// Scanner callback; the work is moved onto the UI thread because it touches views. The
		/// barcode is written into the entry field first because QueryBarcode reads its input from
		/// that field.
		/// </summary>
		void ProcessScannedBarcode(string barcode)
		{
			IdleLogoutMonitor.Instance.ResetAlarm();
			RunOnUiThread(() =>
			{
				_barcodeEntry.Text = barcode;
				//no data back from the scanner
				if (string.IsNullOrWhiteSpace(barcode))
				{
					Toast.MakeText(this, "No data could be found in the scanned barcode", ToastLength.Long).Show();
				}
				else
				{
					QueryBarcode();
				}
			});
		}

		//Network state changed
		public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
		{
			Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
		}

		//ENTER key press on barcode entry field
		public void OnBarcodeEntryKeyPress(object sender, View.KeyEventArgs e)
		{
			// Enter is marked handled for both its down and up events, so the EditText never
			// receives it; only the up event starts a query, so one press gives one query.
			e.Handled = false;   // Let the EditText handle it as well.
			if (e.KeyCode == Keycode.Enter)
			{
				//All it's interested in is the ACTION_UP event (ie: the enter key must have been released)
				if (e.Event.Action == KeyEventActions.Up)
				{
					//no data entered
					if (string.IsNullOrWhiteSpace(_barcodeEntry.Text))
					{
						Toast.MakeText(this, "No data has been entered", ToastLength.Long).Show();
					}
					else
					{
						QueryBarcode();
					}
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// With no current job the activity simply closes with a slide animation. Otherwise
		/// locations cached on the job are reused, and the server is queried only when there are
		/// none.
		/// </summary>
		private async Task DisplayStockTakeJobAsync()
		{
			if (_db.CurrentStockTakeJob != null)
			{
				_jobId = _db.CurrentStockTakeJob.jobId;
				_jobNumber = _db.CurrentStockTakeJob.number;
				var newTitle = FindViewById<TextView>(Resource.Id.form_title);
				newTitle.Text = "Stock Take Job: " + _jobNumber;
				if (string.IsNullOrWhiteSpace(_db.CurrentStockTakeJob.accOwnerName))
				{
					_customer.Visibility = ViewStates.Gone;
					_customerLabel.Visibility = ViewStates.Gone;
				}
				else
				{
					_customer.Text = _db.CurrentStockTakeJob.accOwnerName;
				}
				RestServiceFunctions rest = new RestServiceFunctions();
				var locations = _db.CurrentStockTakeJob.locationsPlusBarcodes;
				// Example: if the cached list is empty and the server query throws, the exception
				// is reported and locations stays the empty list rather than null. The else branch
				// then builds an empty adapter.
				if (locations == null || locations.Count == 0)
				{
					try
					{
						locations = await rest.QueryStocktakeLocationsAsync(_jobId);
					}
					catch (Exception ex)
					{
						// The no-op click handler means dismissing this error has no further
						// effect on the activity.
						HelperFunctions.HandleQueryException(ex, nameof(DisplayStockTakeJobAsync), (sender, args) => { }, this);
					}
				}

				// Only a null result from the server, or a job that had no list and whose query
				// threw, reaches the error branch.
				if (locations == null)
				{
					DebugLogWriter.Instance.WriteLog(nameof(StockTakeJobActivity) + ".CompleteLocation - ServerError");
					ShowErrorResponse("Failed to query locations for this job");
				}
				else
				{
					// The list is cached back on the job so later starts of this activity skip the
					// server query.
					_db.CurrentStockTakeJob.locationsPlusBarcodes = locations;
					var locationNames = locations?.Select(l => l.name)?.ToList() ?? new List<string>();
					_jobExpandableLocationsAdapter = new StockTakeExpandableLocationsAdapter(this, locationNames);
					_locationExpandableList.SetAdapter(_jobExpandableLocationsAdapter);
					ShowSuccessMessage($"{_jobExpandableLocationsAdapter.RowCount} Rows to stock take across {_db.CurrentStockTakeJob.LocationCountRemaining} locations");
					rest.LogInformation("Stock Take Job Opened - Stk#:" + _jobNumber, false);

					// Shows the list after a 500 ms delay; the delay runs on a thread-pool thread,
					// and the visibility change is sent back to the UI thread.
					Task.Run(async () =>
					{
						await Task.Delay(500).ConfigureAwait(false);
						RunOnUiThread(() =>
						{
							_locationExpandableList.Visibility = ViewStates.Visible;
						});
					});
				}
			}
			else
			{
				Finish();
				OverridePendingTransition(Resource.Animation.slide_left_in, Resource.Animation.slide_left_out);
			}
		}

		/// <summary>
		/// Looks up every view this activity uses and wires the Enter key handler and the clear
		/// button, which only empties the entry field.
		/// </summary>
		private void CreateControlObjects()
		{
			_barcodeEntry = FindViewById<EditText>(Resource.Id.barcode_entry);
			_barcodeEntry.KeyPress += OnBarcodeEntryKeyPress;
			_clearButton = FindViewById<ImageButton>(Resource.Id.button_clear);
			_clearButton.Click += (sender, args) => { _barcodeEntry.Text = ""; };
			_customerLabel = FindViewById<TextView>(Resource.Id.customer_label);
			_customer = FindViewById<TextView>(Resource.Id.customer);
			_responseImage = FindViewById<ImageView>(Resource.Id.response_image);
			_responseText = FindViewById<TextView>(Resource.Id.response_text);
			_separatorTop = FindViewById<View>(Resource.Id.separator_top);
			_locationExpandableList = FindViewById<ExpandableListView>(Resource.Id.jobExpendableLocationsList);
		}

		/// <summary>
		/// With the response hidden, the top separator is anchored below the barcode entry; the
		/// Show methods re-anchor it below the response text. AddRule with the same verb replaces
		/// the earlier anchor.
		/// </summary>
		private void HideResponseFields()
		{
			_responseText.Text = "";
			_responseText.Visibility = ViewStates.Gone;
			_responseImage.Visibility = ViewStates.Gone;
			RelativeLayout.LayoutParams paramTop = (RelativeLayout.LayoutParams)_separatorTop.LayoutParameters;
			paramTop.AddRule(LayoutRules.Below, _barcodeEntry.Id);
		}

		/// <summary>
		/// Error style: tone6, exclamation mark image and the primary colour for the text.
		/// </summary>
		private void ShowErrorResponse(string description)
		{
			PlaySound.PlayNotification(this, Resource.Raw.tone6, false);
			_responseImage.Visibility = ViewStates.Visible;
			_responseText.Visibility = ViewStates.Visible;
			_responseImage.SetImageResource(Resource.Drawable.exclamation_mark);
			HelperFunctions.SetTextColor(_responseText, Resource.Color.lta_primary);
			_responseText.Text = description;
			RelativeLayout.LayoutParams paramTop = (RelativeLayout.LayoutParams)_separatorTop.LayoutParameters;
			paramTop.AddRule(LayoutRules.Below, _responseText.Id);
		}

		/// <summary>
		/// Success style: optional tone7, accept icon and green text. OkDialogButtonClick passes
		/// false to refresh the count silently.
		/// </summary>
		private void ShowSuccessMessage(string message, bool playSound = true)
		{
			if (playSound)
			{
				PlaySound.PlayNotification(this, Resource.Raw.tone7, false);
			}
			_responseImage.Visibility = ViewStates.Visible;
			_responseText.Visibility = ViewStates.Visible;
			_responseText.Text = message;
			_responseImage.SetImageResource(Resource.Drawable.accept_icon_medium);
			HelperFunctions.SetTextColor(_responseText, Resource.Color.green_check_Color);
			RelativeLayout.LayoutParams paramTop = (RelativeLayout.LayoutParams)_separatorTop.LayoutParameters;
			paramTop.AddRule(LayoutRules.Below, _responseText.Id);
		}

		/// <summary>
		/// Matches the scan against each location's barcode or name, ignoring case, and returns the
		/// first match or null. For example, a scan of "a-01" matches a location named "A-01".
		/// </summary>
		DTOStockTakeLocation ScannedBarcodeLocation(string barcode)
		{
			return _db.CurrentStockTakeJob.locationsPlusBarcodes
				.Where(f => f.barcode.ToLower() == barcode.ToLower() || f.name.ToLower() == barcode.ToLower())
				.FirstOrDefault();
		}

		/// <summary>
		/// Entry point for both scanned and typed barcodes. It resets the response area, hides the
		/// keyboard, stops the scanner and shows the searching dialog before deciding whether the
		/// barcode is a location or stock.
		/// </summary>
		private void QueryBarcode()
		{
			//Get the location barcode
			var barcode = _barcodeEntry.Text;
			DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.ParseScannedBarcode - [{barcode}]");
			HideResponseFields();
			HelperFunctions.HideSoftInput(this, null);
			DisableScanner();
			this.ShowSearchingDialog();
			_scannedLocation = null;

			try
			{
				_scannedLocation = ScannedBarcodeLocation(barcode);
				if (_scannedLocation != null)
				{
					// A matched location missing from the adapter has already been removed by a
					// completion, so the user is told it is done and cannot complete it again.
					if (_jobExpandableLocationsAdapter.LocationExists(_scannedLocation.name))
					{
						ConfirmLocationCompleted();
					}
					else
					{
						// The searching dialog is closed before the alert is shown;
						// OkDialogButtonClick turns the scanner back on when the alert is
						// acknowledged.
						DismissSeachDialog();
						AlertDialog.Builder alert = new AlertDialog.Builder(this);
						alert.SetTitle("Location Completed");
						alert.SetMessage(string.Format("Location '{0}' has already been marked as completed", _scannedLocation.name));
						alert.SetPositiveButton("Ok", OkDialogButtonClick);
						alert.SetCancelable(false);
						Dialog dialog = alert.Create();
						dialog.Show();
						return;
					}
				}
				else QueryLastKnownStock(barcode);
			}
			catch (Exception ex)
			{
				string desc = $"{nameof(StockTakeJobActivity)}.QueryBarcode";
				HelperFunctions.HandleQueryException(ex, desc, OkDialogButtonClick, this);
				DismissSeachDialog();
			}
		}

		/// <summary>
		/// The alert cannot be cancelled, so the user must press Completed or No; No goes to
		/// OkDialogButtonClick, which restores the scanner and the row count.
		/// </summary>
		private void ConfirmLocationCompleted()
		{
			DismissSeachDialog();
			//ask the user if they really mean it
			AlertDialog.Builder alert = new AlertDialog.Builder(this);
			alert.SetTitle("Location Completed");
			alert.SetMessage(string.Format("Do you want to confirm that you have completed stock take of location '{0}'", _scannedLocation.name));
			alert.SetPositiveButton("Completed", CompleteLocationButtonClick);
			alert.SetNegativeButton("No", OkDialogButtonClick);
			alert.SetCancelable(false);
			Dialog dialog = alert.Create();
			dialog.Show();
		}

		/// <summary>
		/// Sends the completion for _scannedLocation of the current job. A null response is
		/// reported using the last HTTP status, with a plain SERVER ERROR for 500. A server error
		/// message is shown as it is. Otherwise the location leaves the list and the remaining row
		/// count is shown.
		/// </summary>
		private async void CompleteLocationButtonClick(object sender, DialogClickEventArgs args)
		{
			try
			{
				ShowSearchingDialog();
				RestServiceFunctions rest = new RestServiceFunctions();
				var response = await rest.StockTakeCompleteLocation(_db.CurrentStockTakeJob, _scannedLocation);
				DismissSeachDialog();
				if (response == null)
				{
					if (rest.LastResponseCode == System.Net.HttpStatusCode.InternalServerError)
					{
						DebugLogWriter.Instance.WriteLog(nameof(StockTakeJobActivity) + ".CompleteLocation - ServerError");
						ShowErrorResponse("SERVER ERROR");
					}
					else
					{
						var log = $"Complete Location:{_scannedLocation.name} Error - RESEPOSNE IS NULL. ResponseCode:{rest.LastResponseCode}";
						DebugLogWriter.Instance.WriteLog(log);
						ShowErrorResponse($"Response Code:{rest.LastResponseCode}{System.Environment.NewLine}Reason:{rest.LastResponseReason}");
					}
				}
				else if (!string.IsNullOrWhiteSpace(response.errMsg))
				{
					DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.CompleteLocation - " + response.errMsg);
					ShowErrorResponse(response.errMsg);
					EnableScanner();
				}
				else
				{
					// Removing the name makes LocationExists false, so a repeat scan of this
					// location gets the "already been marked as completed" alert.
					_jobExpandableLocationsAdapter.RemoveLocation(_scannedLocation.name);
					//save last to the item list file store
					DataListFileStore.Instance.AddCompletedStocktakeLocation(_db.CurrentStockTakeJob.jobId, _scannedLocation.barcode);
					_barcodeEntry.Text = "";
					ShowSuccessMessage($"{_jobExpandableLocationsAdapter.RowCount} Rows to stock take");
				}
				EnableScanner();
			}
			catch (Exception ex)
			{
				// The searching dialog may still be open if the server call threw, so it is
				// dismissed here before the error is shown.
				PlaySound.PlayNotification(this, Resource.Raw.tone6, false);
				var desc = $"{nameof(StockTakeJobActivity)}.{nameof(CompleteLocationButtonClick)}";
				DismissSeachDialog();
				EnableScanner();
				_barcodeEntry.Text = "";
				DismissSeachDialog();
				HelperFunctions.HandleQueryException(ex, desc, OkDialogButtonClick, this);
			}
		}

		/// <summary>
		/// Resolves a non-location barcode to a license plate and opens the stock take screen for
		/// it. The plate id comes first from a stock search by barcode. If that finds no stock, it
		/// comes from a license plate number search in the current warehouse.
		/// </summary>
		private async void QueryLastKnownStock(string barcode)
		{
			try
			{
				// 1. Search for stock by barcode
				IResult<DTStockSearchResult> stockSearchResult = await HelperFunctions.SearchStockAsync(_stockService, barcode: barcode);
				if (!stockSearchResult.HasSucceeded)
				{
					var error = string.Join(System.Environment.NewLine, stockSearchResult.Errors.Prepend("Stock search failed."));
					DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
					ShowErrorResponse(error);
					EnableScanner();
				}
				else
				{
					// Takes the license plate of the first stock row only; an empty stock result
					// leaves it null and falls through to the license plate search.
					int? licensePlateId = stockSearchResult.Value.Stock.FirstOrDefault()?.LicensePlateId;
					DateTimeOffset? asAtDate = null;

					if (licensePlateId is null)
					{
						// 2. Search for license plate id from barcode
						var searchLicensePlatesRequest = new DTSearchLicensePlatesRequest
						{
							WarehouseIds = new[] { Database.Instance.WarehouseId },
							LicensePlateNumbers = new[] { barcode }
						};

						IResult<ILicensePlateCollection> getLicensePlatesResult = await _licensePlateService.SearchLicensePlatesAsync(searchLicensePlatesRequest);
						if (!getLicensePlatesResult.HasSucceeded)
						{
							var error = string.Join(System.Environment.NewLine, getLicensePlatesResult.Errors.Prepend("License plate search failed."));
							DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
							ShowErrorResponse(error);
							EnableScanner();
						}
						else
						{
							var matchingLicensePlate = getLicensePlatesResult.Value.LicensePlates?.FirstOrDefault();
							licensePlateId = matchingLicensePlate?.LicensePlateId;

							// Search LEVEL transaction datetime must be strictly greater than report as at date - don't display the matching LEVEL transaction in the stock report
							asAtDate = matchingLicensePlate?.LastTransactionDateTime is { } lastTransactionDateTime
								? lastTransactionDateTime.AddMilliseconds(-1)
								: null;
						}
					}

					// Reached both when the plate search finds nothing and when it fails, because
					// licensePlateId is still null in either case.
					if (licensePlateId == null)
					{
						var error = "No matching license plate found.";
						DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
						ShowErrorResponse(error);
						EnableScanner();
					}
					else
					{
						// 3. Fetch stock at date and observable stock
						Task<IResult<DTDetailedStockOnHandCollection>> fetchDetailedStockOnHand = _stockService.GetDetailedStockOnHandAsync(
							warehouseIds: new[] { Database.Instance.WarehouseId },
							licensePlateIds: new[] { licensePlateId.Value },
							asAtDate: asAtDate
						);

						// Both requests are started before either is awaited, so they run at the
						// same time; if either throws, WhenAll rethrows and the catch below
						// reports it.
						Task<IResult<DTObservableStock>> fetchObservableStock = _stocktakeService.GetObservableStockAsync(_jobId, licensePlateId.Value);

						await Task.WhenAll(fetchDetailedStockOnHand, fetchObservableStock);

						// These awaits return at once because WhenAll has already waited for both
						// tasks.
						IResult<DTDetailedStockOnHandCollection> detailedStockOnHandResult = await fetchDetailedStockOnHand;
						IResult<DTObservableStock> observableStockResult = await fetchObservableStock;

						// Observable stock is checked first, so when both calls fail only its
						// error is shown.
						if (!observableStockResult.HasSucceeded)
						{
							var error = string.Join(System.Environment.NewLine, observableStockResult.Errors.Prepend("Get last known stock failed."));
							DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
							ShowErrorResponse(error);
							EnableScanner();
						}
						else if (!detailedStockOnHandResult.HasSucceeded)
						{
							var error = string.Join(System.Environment.NewLine, detailedStockOnHandResult.Errors.Prepend("Stock lookup failed."));
							DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
							ShowErrorResponse(error);
							EnableScanner();
						}
						else
						{
							// Only the first detailed stock row is used; its product and pick/put
							// UOM config set select the UOMs offered on the next screen.
							var detailedStock = detailedStockOnHandResult.Value.DetailedStockOnHand.FirstOrDefault();

							var searchResult = await _productService.GetProductUomsByConfigSetAsync(detailedStock.Product.Id, detailedStock.PickPutProductUom.ConfigSetId);
							if (!searchResult.HasSucceeded)
							{
								var error = string.Join(System.Environment.NewLine, searchResult.Errors.Prepend("Failed to get possible Product UOMs for stock."));
								DebugLogWriter.Instance.WriteLog($"{nameof(StockTakeJobActivity)}.{nameof(QueryLastKnownStock)} - {error}");
								ShowErrorResponse(error);
								EnableScanner();
							}
							else
							{
								// StockTakeActivity receives only the job id in the intent; the
								// stock, observable stock and UOM choices are passed through these
								// Database properties, so they must be set before StartActivity.
								Database.Instance.ObservableStock = observableStockResult.Value;
								Database.Instance.SelectedStock = detailedStock;
								Database.Instance.PossibleProductUoms = searchResult.Value
									.Select(pUom => new UIClasses.UIProductUom
									{
										Id = pUom.Id,
										Name = pUom.Name,
										BaseConversion = pUom.BaseConversion
									})
									.ToList();

								// All validation passed, launch selection activity
								Intent intent = new Intent(this, typeof(StockTakeActivity));
								StockTakeActivity.PutIntentData(intent, _jobId);
								StartActivity(intent);
								OverridePendingTransition(Resource.Animation.slide_left_in, Resource.Animation.slide_left_out);
							}
						}
					}
				}
				// Runs after every path that did not throw, including the error paths and the
				// launch of StockTakeActivity.
				DismissSeachDialog();
				_barcodeEntry.Text = "";
			}
			catch (Exception ex)
			{
				HandleQueryStockException(ex, barcode);
			}
		}

		/// <summary>
		/// Shared handler for alerts and query errors: restores the scanner, clears the entry and
		/// shows the remaining row count without a sound.
		/// </summary>
		private void OkDialogButtonClick(object sender, DialogClickEventArgs args)
		{
			EnableScanner();
			_barcodeEntry.Text = "";
			ShowSuccessMessage($"{_jobExpandableLocationsAdapter.RowCount} Rows to stock take", false);
		}

		/// <summary>
		/// Plays the error tone, closes the searching dialog and clears the entry before showing
		/// the error. Passing OkDialogButtonClick restores the row count message once the error is
		/// dismissed.
		/// </summary>
		private void HandleQueryStockException(Exception ex, string barcode)
		{
			PlaySound.PlayNotification(this, Resource.Raw.tone6, false);
			var desc = $"{nameof(StockTakeJobActivity)}.ParseScannedBarcode [{barcode}]";
			DismissSeachDialog();
			EnableScanner();
			_barcodeEntry.Text = "";
			HelperFunctions.HandleQueryException(ex, desc, OkDialogButtonClick, this);
		}

		/// <summary>
		/// Creates a new spinner dialog on each call. It can be cancelled with the back key, which
		/// goes to OnSearchDialogCancelEvent.
		/// </summary>
		protected void ShowSearchingDialog()
		{
			_searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");

			_searchingDialog = new ProgressDialog(this);
			_searchingDialog.SetMessage("Searching ...");
			_searchingDialog.Indeterminate = true;
			_searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			_searchingDialog.SetCancelable(true);
			_searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
			_searchingDialog.Show();
		}

		/// <summary>
		/// Cancelling only closes the dialog and clears _searchDate; a request already in flight
		/// still runs and its handlers still update the screen.
		/// </summary>
		private void OnSearchDialogCancelEvent(object sender, EventArgs e)
		{
			DebugLogWriter.Instance.WriteLog(this.GetType().Name + ".OnSearchDialogCancelEvent.");
			_searchDate = "";
			DismissSeachDialog();
		}

		/// <summary>
		/// The null check makes repeated calls harmless; after the first call the field is null and
		/// later calls do nothing.
		/// </summary>
		protected void DismissSeachDialog()
		{
			if (_searchingDialog != null)
			{
				_searchingDialog.Dismiss();
				_searchingDialog.Dispose();
				_searchingDialog = null;
			}
		}
	}
}
