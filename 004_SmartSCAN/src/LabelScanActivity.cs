/*
 * Drives a three-step freight scanning screen. A freight label or license plate is looked up
 * first, a plate that needs it is tied to a typed consignment number, and the found item is then
 * loaded by scanning a destination such as a dock location, manifest or trailer load. Every scan
 * goes through QueryScanAsync, which is handed to the base class in OnCreate and branches on
 * _currentState to call the matching REST query. The result goes to HandleQueryConsignmentResponse
 * or HandleDestScanResponse, which fill the consignment and load panels, show a coloured response
 * with a sound, and move the state through UpdateState. The current consignment, package id, plate
 * and tranship approval are kept in fields between scans, and a successful load starts a
 * five-second one-shot timer that resets the screen.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN;




namespace SmartSCAN
{
	/// <summary>
	/// Registered as an Android activity with a label and theme; it extends ScanEntryActivityBase,
	/// whose entry field and scan hook are wired up in OnCreate.
	/// </summary>
	[Activity (Label = "LabelScanActivity", Theme = "@style/ActivityTheme")]
	public class LabelScanActivity : ScanEntryActivityBase
	{
		#region Fields
        	
		private ImageButton _clearButton;
		private Button _tempButton;

		private RelativeLayout _cnLayout;
		private TextView _cnField;
		private TextView _cnLabel;

		private TextView _itemField;
        private TextView _itemLabel;

		private TextView _totalQtyField;
        private TextView _totalQtyLabel;

		private TextView _cnFromLabel;
		private TextView _senderName;
		private TextView _senderAddress;

		private TextView _cnToLabel;
		private TextView _receiverName;
		private TextView _receiverAddress;

		private RelativeLayout _loadLayout;
		private TextView _userAllocatedLabel;
		private TextView _loadField;
		private TextView _loadLabel;
		private TextView _loadTypeField;
		private TextView _fleetField;
        private TextView _fleetLabel;
		private TextView _trailersField;
        private TextView _trailersLabel;

		private TextView _responseText;
		private ImageView _responseImage;

		private TextView _freightProductGroupName;
		private TextView _freightProductGroupLabel;

		private Android.Support.V7.Widget.Toolbar _toolBar;

		/// <summary>
		/// One-shot screen-clear timer, created by StartScreenClearTimer. OnTimerTick and
		/// QueryScanAsync disable it, dispose it and set it back to null, so a non-null value means
		/// a clear may still be pending.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// Kept in a field so each new timer reuses the same callback; OnDestroy sets it to null.
		/// </summary>
		private TimerCallback _timerDelegate;

        /// <summary>
        /// Consignment being handled; UpdateState(FreightLabel) sets it to null, and the
        /// Destination state and the temperature, tranship and back-press code all read it.
        /// </summary>
        private DTOConsignment _currentConsignment;
		/// <summary>
		/// Package id from the last consignment or plate response; it is sent with the
		/// depot-arrival check and destination scans and used when flushing stored temperatures.
		/// </summary>
		private int? _currentPackageId;
		/// <summary>
		/// License plate barcode held for the item, or empty when there is none. When it is
		/// non-blank, ShowConsignmentDetails shows it in the item field instead of the item number,
		/// and QueryLinkLpn sends it with a typed consignment number.
		/// </summary>
		private string _currentLP = "";
		/// <summary>
		/// Allocated manifest copied from a result stored in the Database singleton;
		/// ShowScannedConsignment shows it in the load panel when present.
		/// </summary>
		private DTOManifest _userAllocation;
		/// <summary>
		/// Set to true only by ApproveTranship just before it re-runs the query, so that only the
		/// next destination scan carries the approval. Both response handlers and ResetLoadFields
		/// clear it again.
		/// </summary>
		private bool _transhipApprovalGranted = false;

		/// <summary>
		/// FreightLabel waits for a label or plate, ConsignmentNumber waits for a typed consignment
		/// number to link the held plate, and Destination waits for a load or location barcode for
		/// _currentConsignment.
		/// </summary>
		private enum DataEntryState
		{
			FreightLabel,
			ConsignmentNumber,
			Destination
		}

		private DataEntryState _currentState = DataEntryState.FreightLabel;

		private Database _db;
		/// <summary>
		/// Where the item is already loaded, from the consignment's LoadedOn; when non-blank,
		/// UpdateState adds it to the "found" message.
		/// </summary>
		private string _currentlyLoadedOn = "";

		private DebugLogWriter _dlw;

		#endregion

		#region Activity Overrides

		/// <summary>
		/// Android calls this, so it is async void and returns to the framework at its first await.
		/// The layout and controls must be found before InitialiseAbstractForAsync and the reset
		/// calls, which use those views. It then checks the Database singleton for a result handed
		/// over by another screen: a stored consignment query takes precedence over a stored
		/// license plate result, and with neither the screen waits for a freight label.
		/// </summary>
		protected override async void OnCreate(Bundle savedInstanceState)
		{
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LabelScanLayout);
            _toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolBar);

			// References
			_db = Database.Instance;
			// Only assigned when not already set.
			if (_dlw == null)
				_dlw = DebugLogWriter.Instance;

			// Create the control objects
			CreateControlObjects();
            
            // Initialise the abstract methods
            InitialiseAbstractForAsync(savedInstanceState, QueryScanAsync);

			// Clear the layout fields initially
            FindViewById<ScrollView>(Resource.Id.scrollContainer).Visibility = ViewStates.Gone;
			// Starts with an empty response area and hidden consignment and load panels;
			// ResetConsignmentDetails posts its work to the UI thread.
			HideResponse();
			ResetConsignmentDetails();
			ResetLoadFields();

			// Check we are coming from the destination scan / destination scans
			if ((_db.ConnoteQueryResponse != null))
			{
				await ShowScannedSmartLabel();
			}
			else if (_db.LicensePlateResult != null)
			{
				await ShowScannedLicensePlate();
			}

			else
			{
				// Initial state
				UpdateState(DataEntryState.FreightLabel);
			}

			// Create the 'clear screen' timer
			_timerDelegate = OnTimerTick;

			// BUG FIX: Need to manually trigger the idle logout monitor after the OnPause/OnResume methods
			IdleLogoutMonitor.Instance.ResetAlarm();
		}

        /// <summary>
        /// Used when a consignment query response is stored in the Database singleton. It copies
        /// that response into this activity's fields and then takes the same display path as a live
        /// scan.
        /// </summary>
        private async Task ShowScannedSmartLabel()
        {
            _dlw.WriteFreightScanLog("LabelScanActivity.ShowScannedSmartLabel");
            CopyLastScannedConsignment();
            await ShowScannedConsignment();
        }

        /// <summary>
        /// Keeps the stored plate's package id and barcode. When linkToCons is true it shows an
        /// error asking for a consignment number and switches to ConsignmentNumber. Otherwise, when
        /// a consignment is attached, it copies that consignment and any allocation and shows them.
        /// </summary>
        private async Task ShowScannedLicensePlate()
        {
            var lp = _db.LicensePlateResult;
            _currentPackageId = lp.packageId;
            _currentLP = lp.barcode;
            if (lp.linkToCons)
            {
                ShowResponseError("LPN Scanned but not linked to a consignment. Please scan or enter the consignment number");
                UpdateState(DataEntryState.ConsignmentNumber);
            }
            else if (lp.cn != null)
            {
                _currentConsignment = lp.cn.Copy();
                if (lp.Allocated != null)
                {
                    _userAllocation = lp.Allocated.Copy();
                }
                await ShowScannedConsignment();
            }
            // Cleared whichever branch ran, so a later OnCreate does not replay the same plate.
            _db.LicensePlateResult = null;
        }

        /// <summary>
        /// Because the depot check awaits with ConfigureAwait(false), the code after it may run off
        /// the UI thread, so every view update is posted with RunOnUiThread.
        /// </summary>
        private async Task ShowScannedConsignment()
        {
            await CheckArrivedAtDepot().ConfigureAwait(false);

            RunOnUiThread(() =>
            {
                if (_userAllocation != null)
                {
                    ShowUserAllocation(_userAllocation, "");
                }
                UpdateState(DataEntryState.Destination);
                // Cleared so that returning to this activity does not show the same consignment
                // again.
                _db.ConnoteQueryResponse = null;
            });
        }

		/// <summary>
		/// Sets the entry hint and panel visibility for a state and records the state in
		/// _currentState. Moving to FreightLabel drops the held consignment, package id, plate and
		/// tranship flag and hides the temp button. Destination needs _currentConsignment to be
		/// set, because it reads that consignment to fill the panel and build the message. Any
		/// exception is reported to crash tracking and swallowed, which can leave the previous
		/// state in place.
		/// </summary>
		private void UpdateState(DataEntryState state)
		{
			try
			{
				switch (state)
				{
					case DataEntryState.FreightLabel:
						_barcodeEntry.Hint = "Scan a freight label";
                        _currentConsignment = null;
						_currentPackageId = null;
                        _currentLP = "";

						_currentState = DataEntryState.FreightLabel;
						_transhipApprovalGranted = false;
						_tempButton.Visibility = ViewStates.Gone;
						break;

                    case DataEntryState.ConsignmentNumber:
                        _barcodeEntry.Hint = "Enter a consignment no.";
                        FindViewById<ScrollView>(Resource.Id.scrollContainer).Visibility = ViewStates.Visible;
                        _currentState = DataEntryState.ConsignmentNumber;
                        break;
                        
					case DataEntryState.Destination:
						_barcodeEntry.Hint = "Scan a destination label";
                        FindViewById<ScrollView>(Resource.Id.scrollContainer).Visibility = ViewStates.Visible;

						ShowConsignmentDetails(_currentConsignment);
                        // _itemField holds the plate when one is held, otherwise the item number.
                        // With LoadedOn "X" and item 3 the message reads "CONSIGNMENT FOUND!",
                        // "Item 3 loaded X", "Scan a destination to load item 3."; with itemNumber
                        // 0 or less the last line ends right after "load".
                        if (!String.IsNullOrWhiteSpace(_currentlyLoadedOn))
                            ShowScanSucess("CONSIGNMENT FOUND!\nItem " + _itemField.Text + " loaded " + _currentlyLoadedOn + "\nScan a destination to load" + (_currentConsignment.itemNumber <= 0 ? "." : " item " + _itemField.Text + "."));
                        else
                            ShowScanSucess("CONSIGNMENT FOUND!\nScan a destination to load" + (_currentConsignment.itemNumber <= 0 ? "." : " item " + _itemField.Text + "."));

						_currentState = DataEntryState.Destination;

						// The temperature button appears only when the detail line has a freight
						// product group name.
						if (!String.IsNullOrEmpty(_currentConsignment.DetailLineFreightProductGroupName))
						{
							_tempButton.Visibility = ViewStates.Visible;
						}
						break; 
				}
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
		}

		/// <summary>
		/// Sends the current consignment id, item number and package id to the REST depot-arrival
		/// check. Any exception, including one from a null _currentConsignment, is reported to
		/// crash tracking and swallowed so that display continues.
		/// </summary>
		private async Task CheckArrivedAtDepot()
		{
			try
			{
				var rest = new RestServiceFunctions();
				bool result = await rest.CheckDepotArrived(
					_currentConsignment.id, _currentConsignment.itemNumber, _currentPackageId
				).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
		}

		/// <summary>
		/// Needs ConnoteQueryResponse and its cn to be non-null. It takes the result of Copy()
		/// rather than the stored objects, and copies the allocation only when one exists.
		/// </summary>
		private void CopyLastScannedConsignment()
		{
			_currentConsignment = _db.ConnoteQueryResponse.cn.Copy();
			_currentPackageId = _db.ConnoteQueryResponse.packageId;
            _currentlyLoadedOn = _currentConsignment.LoadedOn;
			if (_db.ConnoteQueryResponse.Allocated != null)
			{
				_userAllocation = _db.ConnoteQueryResponse.Allocated.Copy();
			}
			_dlw.WriteFreightScanLog($"LabelScanActivity.ConsignmentCopied. PID:{_currentPackageId} CID:{_currentConsignment.id}");
		}

		/// <summary>
		/// The apply-license-plates item is shown only when plate management is on, at least one
		/// plate prefix is configured, and barcoded packages are not linked to detail lines.
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.LabelScanMenu, menu);
			var db = Database.Instance;

			var applyLps = menu.FindItem(Resource.Id.action_applylp);
			applyLps.SetVisible(
				db.IsLicensePlateManagementOn && 
				db.FreightLPNPrefixList.Any() &&
                !db.LinkBarcodedPackagesToDetailLines
			);

			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// Only the apply-license-plates item is handled here; the base result is returned for
		/// every item.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			
			switch (item.ItemId)
			{
				case Resource.Id.action_applylp:
					StartActivity(new Intent(this, typeof(ApplyLicensePlatesActivity)));
					OverridePendingTransition(Resource.Animation.Enter, Resource.Animation.Exit);
					break;
			}
			return base.OnOptionsItemSelected(item);
		}

		#endregion

		#region base.base class method implementions

		/* Finds the control objects and sets any static properties */
		private void CreateControlObjects()
		{
			// Clear button
			_clearButton = FindViewById<ImageButton>(Resource.Id.clearButton);
			// Clears only the typed text; the state and panels are left as they are.
			_clearButton.Click += (a, e) => 
			{
				_barcodeEntry.Text = "";
			};

			// Consignment details layout
			_cnLayout = FindViewById<RelativeLayout>(Resource.Id.cnRowContainer);
			_cnField = FindViewById<TextView>(Resource.Id.cnField);
			_cnLabel = FindViewById<TextView>(Resource.Id.cnLabel);

			_itemField = FindViewById<TextView>(Resource.Id.itemField);
            _itemLabel = FindViewById<TextView>(Resource.Id.itemLabel);
			_totalQtyField = FindViewById<TextView>(Resource.Id.totalQtyField);
            _totalQtyLabel = FindViewById<TextView>(Resource.Id.totalQtyLabel);

			_cnFromLabel = FindViewById<TextView>(Resource.Id.cnFromLabel);
			_senderName = FindViewById<TextView>(Resource.Id.senderName);
			_senderAddress = FindViewById<TextView>(Resource.Id.senderAddress);

			_cnToLabel = FindViewById<TextView>(Resource.Id.cnToLabel);
			_receiverName = FindViewById<TextView>(Resource.Id.receiverName);
			_receiverAddress = FindViewById<TextView>(Resource.Id.receiverAddress);

			// Load details layout
			_loadLayout = FindViewById<RelativeLayout>(Resource.Id.loadRowContainer);
			_userAllocatedLabel = FindViewById<TextView>(Resource.Id.userAllocatedLabel);
			_loadField = FindViewById<TextView>(Resource.Id.loadField);
			_loadLabel = FindViewById<TextView>(Resource.Id.loadLabel);
			_loadTypeField = FindViewById<TextView>(Resource.Id.loadTypeField);
			_fleetField = FindViewById<TextView>(Resource.Id.fleetField);
            _fleetLabel = FindViewById<TextView>(Resource.Id.fleetLabel);
			_trailersField = FindViewById<TextView>(Resource.Id.trailersField);
            _trailersLabel = FindViewById<TextView>(Resource.Id.trailersLabel);

			// Response text
			_responseImage = FindViewById<ImageView>(Resource.Id.responseImage);
			_responseText = FindViewById<TextView>(Resource.Id.responseText);
			// Hidden once here; later code only changes its text.
			_loadTypeField.Visibility = ViewStates.Gone;

			// Temp button
			_tempButton = FindViewById<Button>(Resource.Id.tempButton);
			// Starts hidden; UpdateState shows it in the Destination state and hides it again on
			// FreightLabel.
			_tempButton.Click += OnTempButtonClick;
			_tempButton.Visibility = ViewStates.Gone;

			// Freight Product Group
			_freightProductGroupName = FindViewById<TextView>(Resource.Id.freightProductGroupName);
            _freightProductGroupLabel = FindViewById<TextView>(Resource.Id.freightProductGroupLabel);
		}

		/* Resets the consignment details */
		private void ResetConsignmentDetails()
		{
			RunOnUiThread(() =>
			{
				try
				{
					_cnField.Text = "";
					_itemField.Text = "";
					_totalQtyField.Text = "";
					_senderName.Text = "";
					_senderAddress.Text = "";
					try
					{
						if (!HelperFunctions.IsLandscape(SmartSCANApp.Instance))
						{
							_freightProductGroupName.Text = "";
							_freightProductGroupName.Visibility = ViewStates.Gone;
							_freightProductGroupLabel.Visibility = ViewStates.Gone;
						}
					}
					catch (Exception ex)
					{
						Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
					}
					_receiverName.Text = "";
					_receiverAddress.Text = "";

					_barcodeEntry.Hint = "Scan a freight label";

					_cnLayout.Visibility = ViewStates.Gone;
				}
				catch (Exception ex)
				{
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				}
			});
		}

		/* Resets the load details */
		private void ResetLoadFields()
		{
			_transhipApprovalGranted = false;
			_loadField.Text = "";
			_loadLabel.Text = "";
			_loadTypeField.Text = "";
			_fleetField.Text = "";
			_trailersField.Text = "";
            _trailersLabel.Text = "Load(s): ";

			HideUserAllocatedLabel();
			_loadLayout.Visibility = ViewStates.Gone;
		}

		public void ShowUserAllocatedLabel()
		{
			_userAllocatedLabel.Visibility = ViewStates.Visible;
		}

		public void HideUserAllocatedLabel()
		{
			_userAllocatedLabel.Visibility = ViewStates.Gone;
		}

		/* Called when the 'Temp' button is clicked */
		void OnTempButtonClick(object sender, EventArgs e)
		{
			try
			{
				// Open the Record Temperature Activity
				Intent intent = new Intent(Application.Context, typeof(RecordTemperatureActivity));

				// Add the connote, and item number to the activity
				intent.PutExtra("ConsignmentID", _currentConsignment.id);

                // If we are here, its because we have scanned destination, and are now showing the details on the bottom for item, etc, so take temperature on arrival
                const int TakenAtArrival = 23;
                intent.PutExtra("TakenAt", TakenAtArrival);
				if (_currentConsignment.ConsignmentDetailID.HasValue)
				{
					intent.PutExtra("ConsignmentDetailID", _currentConsignment.ConsignmentDetailID.Value);
				}
				if (_currentConsignment.BarcodedPackageID.HasValue)
				{
					intent.PutExtra("BarcodedPackageID", _currentConsignment.BarcodedPackageID.Value);
				}
				
				// Launch the activity
				StartActivity(intent);
			}
			catch (Exception ex)
			{
				var tag = "LabelScanActivity.OnTempButtonClick";
				var rest = new RestServiceFunctions();
				rest.LogError(ex, tag);
				DebugLogWriter.Instance.WriteExceptionLog(tag, ex);
			}
		}

		/* Clears and hides the response image/message */
		public void HideResponse()
		{
			_responseText.Text = "";
			_responseImage.Visibility = ViewStates.Invisible;
            _responseText.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Stored temperatures for an unloaded consignment are flushed with -1 as the taken-at
		/// value. If a consignment or the load panel is showing, back only resets the screen to
		/// FreightLabel. Otherwise it returns to HomeActivity with NewTask and ClearTask flags and
		/// finishes this activity.
		/// </summary>
		public override void OnBackPressed()
		{
			// Flush the temperatures for the connote we just scanned off as we are leaving the app with an unloaded connote
			if (_currentConsignment != null && _currentConsignment.id > 0)
			{
				Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, -1);
			}

			IdleLogoutMonitor.Instance.ResetAlarm();
			if (_currentConsignment != null || _loadLayout.Visibility == ViewStates.Visible)
			{
				ResetConsignmentDetails();
				ResetLoadFields();
				HideResponse();
				UpdateState(DataEntryState.FreightLabel);
			}
			else
			{
				var intent = new Intent(this, typeof(HomeActivity));
				intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
				StartActivity(intent);	
				this.Finish();
				OverridePendingTransition(Resource.Animation.Enter, Resource.Animation.Exit);
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Stop the timer
			if (_timer != null)
			{
				// Passing -1 for both the due time and the period (Timeout.Infinite) stops further
				// callbacks before the timer is disposed.
				_timer.Change(-1, -1);
				_timer.Dispose();
			}
			_timerDelegate = null;

			_currentConsignment = null;
			_userAllocation = null;
			_db = null;
			_dlw = null;
		}

		#endregion

		#region Response handling

		/* Shows an error response image/message */
		private void ShowResponseError(string description)
		{
			PlaySound.PlayNotification(this, Resource.Raw.error_drop);
			ShowResponse(description);
			_responseImage.SetImageResource(Resource.Drawable.SadFace_phone_1_1);
			HelperFunctions.SetTextColor(_responseText, Resource.Color.red);
		}

		private void ShowInfo(string description)
		{
			PlaySound.PlayNotification(this, Resource.Raw.alert_waterfill_5);
			ShowResponse(description);
			_responseImage.SetImageResource(Resource.Drawable.info);
			HelperFunctions.SetTextColor(_responseText, Resource.Color.orange);
		}

        private void ShowScanSucess(string description, bool playSound = true)
        {
            if(playSound)
                PlaySound.PlayNotification(this, Resource.Raw.plucky);

            ShowResponse(description);
            _responseImage.SetImageResource(Resource.Drawable.HappyFace_phone_1_1);
            HelperFunctions.SetTextColor(_responseText, Resource.Color.green);
        }

        /* Shows the response image/message, adjusts the layout containers accordingly */
		private void ShowResponse(string description)
		{
            // Show response is called from the consignment details page, to make the screen appear, make container visible again, as well as response image and text
            FindViewById<ScrollView>(Resource.Id.scrollContainer).Visibility = ViewStates.Visible;
			_responseImage.Visibility = ViewStates.Visible;
			_responseText.Visibility = ViewStates.Visible;

            var oldDescription = string.Empty;

			// Set the response message
			try
			{
                // In landscape, each line break (\r\n, a lone \r or \n) becomes a space, so
                // "CONSIGNMENT FOUND!\nScan..." is shown as "CONSIGNMENT FOUND! Scan...".
                if (HelperFunctions.IsLandscape(this))
                    _responseText.Text = Regex.Replace(description, @"\r\n?|\n", " ");
                else
                    _responseText.Text = description;
			}
			catch (Exception ex)
			{
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}

			// Change the layout params to ensure the ScrollView works for compressed info
			if (_loadLayout.Visibility == ViewStates.Visible)
			{
				var lps = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
				lps.AddRule(LayoutRules.Below, _loadLayout.Id);
			}
			else if (_cnLayout.Visibility == ViewStates.Visible)
			{
				var lps = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
				lps.AddRule(LayoutRules.Below, _cnLayout.Id);
			}
			else
			{
				// With no panel visible, the Below anchor is dropped. Older devices instead get
				// anchor 0, which RelativeLayout treats as having no anchor.
				var lps = (RelativeLayout.LayoutParams)_responseText.LayoutParameters;
				// SDK 16 and below crash when attempting to remove a rule that hasn't been added yet
				if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.JellyBeanMr1)
					lps.RemoveRule(LayoutRules.Below);
				else
					lps.AddRule(LayoutRules.Below, 0);
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. It disables and disposes the timer first so it fires only
		/// once, then resets the consignment panel (which posts itself) and posts the load reset,
		/// response hide and state change to the UI thread.
		/// </summary>
		private void OnTimerTick(object state)
		{
			if (_timer != null)
			{
				_timer.Change(-1, -1);
				_timer.Dispose();
				_timer = null;
			}
			ResetConsignmentDetails();
			RunOnUiThread(() =>
			{
				ResetLoadFields();
				HideResponse();
				UpdateState(DataEntryState.FreightLabel);
			});
		}

		#endregion

		#region Barcode/Manifest Query

		/// <summary>
		/// Total time is now minus the send time, and over-the-track time is total minus the
		/// server's reported processing time. For example, a reply 1.8 s after sending with
		/// processingMillis 500 logs "Processing:0.5 - OTT:1.3 - Total:1.8" to the server and the
		/// network log.
		/// </summary>
		private void LogProcessingTime(DateTime querySentTime, string description, double processingMillis)
		{
			var receiveTime = DateTime.Now;
			var totalTime = receiveTime.Subtract(querySentTime);
			var processingTime = TimeSpan.FromMilliseconds(processingMillis);
			var overTheTrackTime = totalTime.Subtract(processingTime);
			var diag = $"Processing:{processingTime.TotalSeconds} - OTT:{overTheTrackTime.TotalSeconds} - Total:{totalTime.TotalSeconds}";
			var rest = new RestServiceFunctions();
			rest.LogInformation("Performance::" + diag);
			DebugLogWriter.Instance.WriteNetworkLog(diag);
		}

		/* Queries the remote database for the scanned freight barcode */
		private async Task QueryScanAsync()
		{
			var barcode = _barcodeEntry.Text;
			_dlw.WriteFreightScanLog($"SingleConsignmentScanActivity.QueryBarcode - [{barcode}]");
			try
			{
				// Stops a pending screen clear so that it cannot wipe the result of this new scan.
				if (_timer != null)
				{
					_timer.Change(-1, -1);
					_timer.Dispose();
					_timer = null;
				}

				HideResponse();
				HideSoftInput();
				DisableScanner();
				ShowSearchingDialog();
				var rest = new RestServiceFunctions();
				DateTime querySentTime;
				// A new label scan clears both panels before querying, so nothing from the
				// previous consignment stays on screen.
				if (_currentState == DataEntryState.FreightLabel)
				{
					ResetConsignmentDetails();
					ResetLoadFields();
					querySentTime = DateTime.Now;
					var response = await rest.QueryConsignmentBarcode(barcode);
					if (response != null)
					{
						LogProcessingTime(querySentTime, "Consignment Label Scan", response.queryTimeMillis);
					}
					HandleQueryConsignmentResponse(rest, barcode, response);
				}
				else if (_currentState == DataEntryState.ConsignmentNumber)
				{
					// Sends the typed consignment number with the held plate; the reply has the
					// same shape as a label scan and is handled the same way.
					var response = await rest.QueryLinkLpn(barcode, _currentLP);
					HandleQueryConsignmentResponse(rest, barcode, response);
				}
				else if (_currentState == DataEntryState.Destination)
				{
					// The destination request is built from the held consignment and carries the
					// tranship approval flag.
					var destinationScan = new DTODestinationScan
					{
						consId = _currentConsignment.id,
						number = _currentConsignment.number,
						item = _currentConsignment.itemNumber,
						packageId = _currentPackageId,
						destBarcode = barcode,
						TranshipApprovalGranted = _transhipApprovalGranted
					};
					querySentTime = DateTime.Now;
					var response = await rest.QueryDestinationScan(destinationScan);
					if (response != null)
					{
						LogProcessingTime(querySentTime, "Consignment Dest Scan", response.queryTimeMillis);
					}
                    // When the destination reply contains a consignment, it is handled like a
                    // label scan and replaces the current consignment; otherwise it is handled as
                    // a destination result.
                    if (response?.QueryConnoteResponse?.cn != null)
                    {
                        HandleQueryConsignmentResponse(rest, barcode, response.QueryConnoteResponse);
                    }
                    else
                    {
                        HandleDestScanResponse(rest, barcode, response);
                    }
				}
				EnableScanner();

				DismissSearchDialog();
				
			}
			catch (Exception ex)
			{
				HandleQueryConsignmentException(ex, barcode);
			}
			finally
			{
				EnableScanner();
			}
		}

		void OkDialogButtonClick(object sender, DialogClickEventArgs args)
		{
			EnableScanner();
		}

		/// <summary>
		/// Plays the error sound, dismisses the searching dialog, passes the exception to the
		/// shared helper with OkDialogButtonClick as the dialog's OK handler, and clears the entry.
		/// If that handling throws, the second exception is written to the debug log and sent as an
		/// application exception, and the scanner is re-enabled either way.
		/// </summary>
		void HandleQueryConsignmentException(Exception ex, string barcode)
		{
			try
			{
				PlaySound.PlayNotification(this, Resource.Raw.error_drop);
				var tag = $"LabelScanActivity.QueryBarcode [{barcode}]";
				DismissSearchDialog();
				HelperFunctions.HandleQueryException(ex, tag, OkDialogButtonClick, this);
				_barcodeEntry.Text = "";
			}
			catch (Exception ex2)
			{
				var tag = "LabelScanActivity.HandleQueryConsignmentException";
				var ex3 = RestServiceFunctions.CreateAppException(ex2, tag);
				DebugLogWriter.Instance.WriteExceptionLog(tag, ex2);
				RestServiceFunctions.SendApplicationExceptionLogAsync(ex3);

			}
			finally
			{
				EnableScanner();
			}
		}

		/// <summary>
		/// Branches are checked in order: a null response, then an error message (which wins even
		/// when a consignment is present), then linkToCons, then a consignment. If none matches,
		/// only the trailing lines run. The entry text and tranship flag are cleared on every path.
		/// </summary>
		void HandleQueryConsignmentResponse(RestServiceFunctions rest, string barcode, DTOQueryConnoteResponse response)
		{
            if (response == null)
            {
                var tag = $"Query Consignment Scan Error:{barcode} - RESEPOSNE IS NULL";
                _dlw.WriteFreightScanLog(tag);

                string oldDesc = "", description = "";

                // The helper fills description through the ref parameter, and that text is shown
                // as the error.
                HelperFunctions.HandleNullRestResponse(rest, ref oldDesc, ref description);
                ShowResponseError(description);

				EnableScanner();
            }
            else if (!string.IsNullOrWhiteSpace(response.errMsg) && response.cn != null)
            {
                _dlw.WriteFreightScanLog($"QueryConsignment.Response - Barcode:{barcode} - errMsg:{response.errMsg}");
                ShowResponseError(response.errMsg);
            }
            else if (!string.IsNullOrWhiteSpace(response.errMsg))
            {
                _dlw.WriteFreightScanLog($"QueryConsignment.Response - Barcode:{barcode} - errMsg:{response.errMsg}");
                ShowResponseError(response.errMsg);
            }

            else if (response.linkToCons)
            {
                // Clears any earlier consignment and load from the screen before asking for a
                // consignment number for the scanned plate.
                ResetConsignmentDetails();
                ResetLoadFields();
                HideResponse();
                ShowResponseError("Scanned LP is not linked to a consignment");
                UpdateState(DataEntryState.ConsignmentNumber);
                // Keeping the plate here lets the next entry, a consignment number, link it.
                _currentLP = barcode;
            }
            
            else if (response.cn != null)
            {
                // The held plate is cleared and then set to the barcode only for a plate scan
                // outside ConsignmentNumber. In ConsignmentNumber the entered text is a
                // consignment number, so _currentLP stays empty.
                _currentLP = "";
                _currentConsignment = response.cn;
                _currentPackageId = response.packageId;
                _currentlyLoadedOn = response.cn.LoadedOn;
				if (_currentState != DataEntryState.ConsignmentNumber && response.isLP)
					_currentLP = barcode;

				if (response.Allocated != null)
				{
					ShowUserAllocation(response.Allocated, barcode);
				}
                UpdateState(DataEntryState.Destination);
            }

			_barcodeEntry.Text = "";
			_transhipApprovalGranted = false;
		}

		/// <summary>
		/// ShowDestinationLoad hides the allocated label at its start, so the label is shown again
		/// afterwards to stay visible. ShowDestinationLoad also flushes stored temperatures
		/// according to the manifest type.
		/// </summary>
		void ShowUserAllocation(DTOManifest allocatedManifest, string barcode)
		{
			_loadLayout.Visibility = ViewStates.Visible;
			ShowUserAllocatedLabel();
			ShowDestinationLoad(allocatedManifest, barcode);
			ShowUserAllocatedLabel();
		}

        /// <summary>
        /// Clears the entry and tranship flag first. Checks run in order: a null response, an error
        /// message, required tranship approval (manifest loads before trailer loads), then a dock
        /// location, a manifest list, a trailer load list, and finally an unknown case. If approval
        /// is required but both lists are empty, the method returns without showing anything.
        /// </summary>
        void HandleDestScanResponse(RestServiceFunctions rest, string barcode, DTODestinationScanResponse response)
        {
			_barcodeEntry.Text = "";
			_transhipApprovalGranted = false;

            if (response == null)
            {
                var tag = $"Destination Scan Error:{barcode} - RESEPOSNE IS NULL";
                _dlw.WriteFreightScanLog(tag);
                string oldDesc = "", description = "";

                HelperFunctions.HandleNullRestResponse(rest, ref oldDesc, ref description);
                ShowResponseError(description);
				EnableScanner();
				return;
            }
            if (!string.IsNullOrWhiteSpace(response.errMsg))
            {
                _dlw.WriteFreightScanLog($"DestinationScanResponse - Barcode:{barcode} - errMsg:{response.errMsg}");
                ShowResponseError(response.errMsg);
                return;
            }
			if (response.RequiresTranshipApproval)
			{
				if ((response.loads != null) && response.loads.Count > 0)
				{
					var manifest = response.loads.First();
                    var desc = HelperFunctions.GenerateDestinationWarning(
						_currentConsignment.number,
						manifest.number,
						_currentConsignment.to,
						manifest.to,
                        HelperFunctions.DestinationWarningType.Manifest
					);
                    // The barcode is put back into the entry so that ApproveTranship's re-query
                    // sends the same destination, this time with approval.
                    _barcodeEntry.Text = barcode;
					
					
					var builder = new AlertDialog.Builder(this);
				    builder.SetTitle("Destination Warning"); 
					builder.SetMessage(desc);
					// "No" is bound to RejectTranship and "Yes" to ApproveTranship; the dialog
					// cannot be cancelled, so one of them always runs.
					builder.SetPositiveButton("No", RejectTranship);
					builder.SetNegativeButton("Yes", ApproveTranship);
					builder.SetCancelable(false);
					Dialog diag = builder.Create();
					diag.Show();
					return;
				}
				else if (response.TrailerLoadsList != null && response.TrailerLoadsList.Count > 0)
				{
					var load = response.TrailerLoadsList.First();
                    var desc = HelperFunctions.GenerateDestinationWarning(
						_currentConsignment.number,
						load.number,
						_currentConsignment.to,
						load.to,
                        (load.LoadType == DTOTrailerLoadType.LoadType.Trailer) ? HelperFunctions.DestinationWarningType.Trailer : HelperFunctions.DestinationWarningType.TrailerBag
					);
                    _barcodeEntry.Text = barcode;
					
					
					var builder = new AlertDialog.Builder(this);
				    builder.SetTitle("Destination Warning"); 
					builder.SetMessage(desc);
					builder.SetPositiveButton("No", RejectTranship);
					builder.SetNegativeButton("Yes", ApproveTranship);
					builder.SetCancelable(false);
					Dialog diag = builder.Create();
					diag.Show();
					return;
				}
			}
			else
			{
                // A dock location completes the load: stored temperatures are flushed with 23, the
                // value OnTempButtonClick names TakenAtArrival. The message shows the location
                // code in quotes after a line break, followed by its name.
                if (!String.IsNullOrWhiteSpace(response.dockLocation))
                {
                    if (_currentConsignment != null && _currentConsignment.id > 0)
                    {
                        Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, 23);
                    }

                    ShowScanSucess(string.Format("Scanned into Location:{0}'{1}' - {2}", System.Environment.NewLine, response.dockLocation, response.DockLocationName));

					// UpdateState clears the held consignment at once, while the panels stay on
					// screen until the timer clears them five seconds later.
					StartScreenClearTimer();
					UpdateState(DataEntryState.FreightLabel);
					return;
				}
                else if (response.loads != null && response.loads.Count > 0)
                {
                    // A single manifest is shown directly. Several are stored in
                    // ManifestSearchList and picked in ManifestListActivity, whose result comes
                    // back under request code 7.
                    if (response.loads.Count == 1)
                    {
                        ShowDestinationLoad(response.loads.First(), barcode);
                        ShowScanSucess(response.successMsg);
                        StartScreenClearTimer();
                        UpdateState(DataEntryState.FreightLabel);
                        return;
                    }
                    else
                    {
                        _dlw.WriteFreightScanLog($"DestinationScanResponse - Barcode:{barcode} - ListCount:{response.loads.Count}");
                        _db.ManifestSearchList = response.loads;
                        var intent = new Intent(this, typeof(ManifestListActivity));
                        intent.PutExtra("_fromConsignmentScan", true);
                        StartActivityForResult(intent, 7);
                        OverridePendingTransition(Resource.Animation.Activity_Slide_Up, Resource.Animation.Activity_Stay);
                        return;
                    }
                }

                else if (response.TrailerLoadsList != null && response.TrailerLoadsList.Count > 0)
                {
                    // Same as the manifest case, but trailer loads go to TrailerLoadListActivity
                    // under request code 9.
                    if (response.TrailerLoadsList.Count == 1)
                    {
                        ShowDestinationTrailerLoad(response.TrailerLoadsList.First(), barcode);
                        ShowScanSucess(response.successMsg);
                        StartScreenClearTimer();
                        UpdateState(DataEntryState.FreightLabel);
                        return;
                    }
                    else
                    {
                        _dlw.WriteFreightScanLog($"DestinationScanResponse - Barcode:{barcode} - ListCount:{response.TrailerLoadsList.Count}");
                        _db.TrailerLoadSearchList = response.TrailerLoadsList;
                        var intent = new Intent(this, typeof(TrailerLoadListActivity));
                        intent.PutExtra("_fromConsignmentScan", true);
                        StartActivityForResult(intent, 9);
                        OverridePendingTransition(Resource.Animation.Activity_Slide_Up, Resource.Animation.Activity_Stay);
                        return;
                    }
                }
				else
				{
					ShowResponseError("UNKNOWN RESPONSE CASE");
					_dlw.WriteFreightScanLog($"LabelScanActivity.DestScanResponse - UNKNOWN response case");
				}
			}
        }

		/// <summary>
		/// Async void because it is a dialog click handler. It sets the flag before re-running
		/// QueryScanAsync on the restored barcode, so the destination request carries the approval.
		/// </summary>
		internal async void ApproveTranship(object sender, DialogClickEventArgs args)
		{
			_transhipApprovalGranted = true;
			await QueryScanAsync();
		}

		/// <summary>
		/// The state stays Destination, so the next scan is treated as another destination for the
		/// same consignment.
		/// </summary>
		internal void RejectTranship(object sender, DialogClickEventArgs args)
		{
			_barcodeEntry.Text = "";
				

			ShowInfo("CONSIGNMENT NOT LOADED\nScan a new destination to load" + 
                (_currentConsignment.itemNumber <= 0 ? "."
				 : " item " + _itemField.Text + "."));
				
			EnableScanner();
		}

		/// <summary>
		/// A due time of 5000 ms with a period of -1 makes the timer fire once.
		/// </summary>
		private void StartScreenClearTimer()
		{
			// Start the 5 second reset timer
			_timer = new Timer(_timerDelegate, null, 5000, -1);
		}

		/// <summary>
		/// First flushes the consignment's stored temperatures with a taken-at value chosen by the
		/// manifest type, then fills the load panel. Trailers are compared as a comma-separated,
		/// case-insensitive list. For example, trailers "t1,T2" and barcode "t2" split to T1 and
		/// T2; T2 matches, so the field shows "T2" under "Scanned Trailer: ", and with no match it
		/// shows the list as given.
		/// </summary>
		void ShowDestinationLoad(DTOManifest load, string barcode)
		{
			HideUserAllocatedLabel();
			switch (load.type)
			{
				case ManifestScanType.Runsheet:
					
                    if (_currentConsignment != null && _currentConsignment.id > 0)
                    {
                        Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, (int)LoadTemperature.Temp.TakenAt.Runsheet);
                    }
					_loadLabel.Text = "Runsheet:";
					_loadTypeField.Text = "";
					break;
				case ManifestScanType.Arrival:
					if (_currentConsignment != null && _currentConsignment.id > 0)
					{
                        Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, 24);
					}
					_loadLabel.Text = "Manifest:";
					_loadTypeField.Text = "(ARRIVAL)";
					break;
				case ManifestScanType.Departure:
					if (_currentConsignment != null && _currentConsignment.id > 0)
					{
                        Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, (int)LoadTemperature.Temp.TakenAt.Loading);
					}
					_loadLabel.Text = "Manifest:";
					_loadTypeField.Text = "(LOADING)";
					break;
			}
			_loadField.Text = load.number;

            _fleetField.Text = load.fleetCode;
			if (!String.IsNullOrWhiteSpace(load.trailers))
			{
				_trailersField.Visibility = ViewStates.Visible;
                _trailersLabel.Visibility = ViewStates.Visible;
				var trailers = load.trailers.ToUpper().Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
				if (trailers.Contains(barcode.ToUpper()))
				{
					_trailersField.Text = barcode.ToUpper();
                    _trailersLabel.Text = "Scanned Trailer: ";
				}
				else
				{
					_trailersField.Text = load.trailers;
				}
			}
			else
			{
				_trailersField.Visibility = ViewStates.Invisible;
                _trailersLabel.Visibility = ViewStates.Invisible;
			}

			_loadLayout.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Mirrors ShowDestinationLoad for trailer loads, but only a departure flushes stored
		/// temperatures; an arrival only sets the labels.
		/// </summary>
		void ShowDestinationTrailerLoad(DTOTrailerLoad load, string barcode)
		{
			HideUserAllocatedLabel();
			switch (load.trailerLoadType)
			{
				case TrailerLoadScanType.Arrival:
					_loadLabel.Text = "Load: ";
					_loadTypeField.Text = "(ARRIVAL)";
					break;
				case TrailerLoadScanType.Departure:
					if (_currentConsignment != null && _currentConsignment.id > 0)
					{
                        Database.Instance.FlushStoredTemperatures(_currentConsignment.id, _currentPackageId, (int)LoadTemperature.Temp.TakenAt.Loading);
					}
					_loadLabel.Text = "Load: ";
					_loadTypeField.Text = "(LOADING)";
					break;
			}
			_loadField.Text = load.number;

            _fleetField.Text = load.fleetCode;
			if (!String.IsNullOrWhiteSpace(load.trailers))
			{
				_trailersField.Visibility = ViewStates.Visible;
                _trailersLabel.Visibility = ViewStates.Visible;
				var trailers = load.trailers.ToUpper().Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
				if (trailers.Contains(barcode.ToUpper()))
				{
					_trailersField.Text = barcode.ToUpper();
                    _trailersLabel.Text = "Scanned Trailer: ";
				}
				else
				{
					_trailersField.Text = load.trailers;
				}
			}
			else
			{
				_trailersField.Visibility = ViewStates.Invisible;
                _trailersLabel.Visibility = ViewStates.Invisible;
			}

			_loadLayout.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Acts only on Result.Ok. The chosen manifest (code 7) or trailer load (code 9) is read
		/// from the Database singleton and its number is put into the entry. QueryScanAsync then
		/// runs again, and because the state is still Destination, that number is sent as the
		/// destination barcode.
		/// </summary>
		protected async override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (resultCode == Result.Ok)
			{
				switch (requestCode)
				{
					case 7:
                        // When returning from manifest list activity
						_barcodeEntry.Text = _db.CurrentLoad.number;
						await QueryScanAsync();
						break;

					case 9:
                        // When returning from trailerload list activity
						_barcodeEntry.Text = _db.CurrentTrailerLoad.number;
						await QueryScanAsync();
						break;
				}
			}
		}

        /// <summary>
        /// Fills the consignment panel. The item field shows the held plate, or else the item
        /// number, with "N/A" for zero or less. Total quantity uses group separators, so 1234
        /// becomes "1,234" in a culture that uses commas. The product group row is shown only when
        /// a name is present. The finally block re-enables the scanner even when filling fails.
        /// </summary>
        void ShowConsignmentDetails(DTOConsignment cn)
        {
			try
			{
				_cnField.Text = cn.number;

				if (!string.IsNullOrWhiteSpace(_currentLP))
				{
                    _itemField.Text = _currentLP;
				}
				else
				{
					_itemField.Text = cn.itemNumber <= 0 ? "N/A" : cn.itemNumber.ToString();
				}

				_totalQtyField.Text = string.Format("{0:n0}", cn.totalQty);
                
				_senderName.Text = cn.senderName;
				_senderAddress.Text = cn.senderAddressShort;
                
				try
				{
					if (HelperFunctions.IsLandscape(this))
					{
						HelperFunctions.ResizeFontIfTextTooLong(_senderAddress, _cnToLabel);
                        HelperFunctions.ResizeFontIfTextTooLong(_receiverAddress);
					}
				}
				catch (Exception ex)
				{
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				}

				if (!string.IsNullOrWhiteSpace(cn.DetailLineFreightProductGroupName))
				{
					_freightProductGroupLabel.Visibility = ViewStates.Visible;
					_freightProductGroupName.Visibility = ViewStates.Visible;
					_freightProductGroupName.Text = cn.DetailLineFreightProductGroupName;
				}

				_receiverName.Text = cn.receiverName;
				_receiverAddress.Text = cn.receiverAddressShort;
                _currentlyLoadedOn = cn.LoadedOn;
                ShowCnFields(cn);
			}
			catch (Exception ex)
			{
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
			finally
			{
				EnableScanner();
			}

		}

        /// <summary>
        /// Shows the panel and labels the item field "LP:" only when itemNumber is exactly 0,
        /// otherwise "Item#:".
        /// </summary>
        void ShowCnFields(DTOConsignment cn)
        {
            _cnLayout.Visibility = ViewStates.Visible;

            if (cn.itemNumber == 0)
            {
                _itemLabel.Text = "LP:";
            }
            else
            {
                _itemLabel.Text = "Item#:";
            }
        }
		#endregion
	}
}
