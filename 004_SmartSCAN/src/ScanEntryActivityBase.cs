/*
 * Shared base for activities that take a barcode from a built-in device scanner, from a ZXing
 * camera scan on devices without one, or from the Enter key in the entry box, and pass it on to a
 * subclass callback. A subclass calls InitialiseAbstract or InitialiseAbstractForAsync after
 * setting its layout. That call wires up the entry box and scan button and picks which callback
 * all three input paths invoke. OnPause records whether the hardware scanner was on and then
 * disables it, OnSaveInstanceState keeps that flag across recreation, and OnResume re-enables the
 * scanner only when the flag is set. The progress dialog helpers re-enable the scanner whenever a
 * dismissal is requested.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using static Android.Views.View;

namespace SmartSCAN
{
    [Activity(Theme = "@style/ActivityTheme")]
	public abstract class ScanEntryActivityBase : AppCompatActivity
	{
		Button _scanButton;
		protected EditText _barcodeEntry;
		Action _queryBarcode;
		Func<Task> _queryBarcode2;
		/// <summary>
		/// Chooses between _queryBarcode2, set by InitialiseAbstractForAsync, and _queryBarcode,
		/// set by InitialiseAbstract, on every input path.
		/// </summary>
		bool useAsync = false;
        /// <summary>
        /// Whether the hardware scanner should be switched on at the next OnResume; it comes from
        /// the saved bundle, from IsScanningAllowed on first creation, or from the scanner's live
        /// state at OnPause.
        /// </summary>
        bool _wasEnabled = false;
		const string WasEnabledKey = "ScanEntryActivityBase.WasEnabled";
		ProgressDialog _searchingDialog;
        /// <summary>
        /// Stamped with the current time when the dialog is shown and reset to empty when the
        /// dialog is cancelled.
        /// </summary>
        string _searchDate = "";

		protected void InitialiseAbstract(Bundle savedInstanceState, Action queryBarcode)
		{
			LoadBaseControls();
			InitialiseScanner(savedInstanceState);
			_queryBarcode = queryBarcode;
		}

		protected void InitialiseAbstractForAsync(Bundle savedInstanceState, Func<Task> queryBarcode)
		{
			LoadBaseControls();
			InitialiseScanner(savedInstanceState);
			useAsync = true;
			_queryBarcode2 = queryBarcode;
		}

		protected void DestoryAbstract()
		{
			if (_scanButton != null)
			{
                _scanButton.Touch -= OnScanButtonTouch;
                _scanButton = null;
            }
			// Unhooks the key handler before dropping the reference, so the view no longer holds a
			// delegate into this activity.
			_barcodeEntry.KeyPress -= OnBarcodeEntryKeyPress;
			_barcodeEntry = null;
			_queryBarcode = null;
		}

		private void LoadBaseControls()
		{
			_barcodeEntry = FindViewById<EditText>(Resource.Id.barcodeEntry);
			_barcodeEntry.KeyPress += OnBarcodeEntryKeyPress;
			_scanButton = FindViewById<Button>(Resource.Id.scanButton);
		}

		private void InitialiseScanner(Bundle savedInstanceState)
		{
			// With a built-in scanner, the on-screen scan button and any scanner hint are hidden;
			// without one, touching the button starts the camera scanner instead.
			if (HelperFunctions.HasBuiltinScanner)
			{
				var scannerMessage = FindViewById<View>(Resource.Id.scannerMessage);
				if (scannerMessage != null)
				{
					scannerMessage.Visibility = ViewStates.Gone;
				}
				if (_scanButton != null)
				{
					_scanButton.Visibility = ViewStates.Gone;
				}
                // On a fresh start the scanner is enabled whenever scanning is allowed; after
                // recreation the saved flag wins, and it defaults to false if the flag is absent.
                if (HelperFunctions.IsScanningAllowed && savedInstanceState == null)
				{
					_wasEnabled = true;
				}
				else if (savedInstanceState != null)
				{
					_wasEnabled = savedInstanceState.GetBoolean(WasEnabledKey, false);
				}
			}
			else
			{
				_scanButton.Touch += OnScanButtonTouch;
			}
		}

        protected void HideSoftInput()
        {
            HelperFunctions.HideSoftInput(this, _barcodeEntry);
        }
        #region Events
        protected override void OnResume()
		{
            base.OnResume();
            NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);
            if (HelperFunctions.IsScanningAllowed)
            {
                if (HelperFunctions.HasBuiltinScanner)
                {
                    HelperFunctions.RegisterSuccessfulScan(ProcessScannedBarcode);
                    var logMessage = string.Format("OnResume: Activity:{0} - WasEnabled:{1}", this.ToString(), _wasEnabled);
                    DebugLogWriter.Instance.WriteEnableScannerLog(logMessage);
                    // Scanner calls are tagged with the second dot-separated part of
                    // LocalClassName, e.g. "a.B" gives "B".
                    var classNameList = this.LocalClassName.Split('.');
                    string className = classNameList[1];
                    if (_wasEnabled)
                    {
                        HelperFunctions.EnableScannerAsync($"{className}.ScanEntryActivityBase.OnResume", this, _barcodeEntry);
                    }
                }
            }
        }

		protected override void OnPause()
		{
			base.OnPause();
            NetworkStateReceiver.Instance.UnregisterConnectionChange();

			if (HelperFunctions.IsScanningAllowed)
            {
                if (HelperFunctions.HasBuiltinScanner)
				{
                    // Captures the live scanner state before disabling it, so OnResume re-enables
                    // the scanner only if it was on when the activity paused.
                    _wasEnabled = HelperFunctions.IsHardwareScannerEnabled();
                    var logMessage = string.Format("OnPause: Activity:{0} - WasEnabled:{1}", this.ToString(), _wasEnabled);
					DebugLogWriter.Instance.WriteEnableScannerLog(logMessage);
					HelperFunctions.UnregisterSuccessfulScan();
					HelperFunctions.DisableScannerAsync("ScanEntryActivityBase.OnPause");
				}
			}
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean(WasEnabledKey, _wasEnabled);
		}

		public override void OnBackPressed()
		{
			Finish();
			base.OnBackPressed();		
		}

		private void ProcessScannedBarcode(string barcode)
		{
            IdleLogoutMonitor.Instance.ResetAlarm();
			// RunOnUiThread ensures the entry-box write and the subclass callback run on the UI
			// thread, whatever thread the scanner callback arrives on.
			RunOnUiThread(() =>
			{
				_barcodeEntry.Text = barcode;
				if (string.IsNullOrWhiteSpace(barcode))
				{
					Toast.MakeText(this, "No data could be found in the scanned barcode", ToastLength.Short).Show();
				}
				else
				{
					if (useAsync)
					{
						_queryBarcode2();
					}
					else
					{
						_queryBarcode();
					}
				}
			});
		}

		public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
		{
			Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Short).Show();
		}
		#endregion

		#region Scanner Handlers
		protected void DisableScanner()
		{
			if (!HelperFunctions.IsScanningAllowed)
			{
				return;
			}
			if (HelperFunctions.HasBuiltinScanner)
			{
				var classNameList = this.LocalClassName.Split('.');
				string className = classNameList[1];
				HelperFunctions.DisableScannerAsync($"{className}.ScanEntryActivityBase.DisableScanner");
			}
			else
			{
				_scanButton.Enabled = false;
			}
		}

        protected void EnableScanner()
		{
            if (HelperFunctions.HasBuiltinScanner)
			{
				var classNameList = this.LocalClassName.Split('.');
				string className = classNameList[1];
				HelperFunctions.EnableScannerAsync($"{className}.ScanEntryActivityBase.EnableScanner", this, _barcodeEntry);
			}
			else
			{
				_scanButton.Enabled = true;
			}
		}

		private void OnScanButtonTouch(object sender, TouchEventArgs e)
		{
			// Down only shows the button as pressed; the camera scan starts on Up.
			if (e.Event.Action == MotionEventActions.Down)
			{
				_scanButton.Pressed = true;
			}
			if (e.Event.Action == MotionEventActions.Up)
			{
				RunZXingScanner();
			}
		}

		private async void RunZXingScanner()
		{
			var scanner = new ZXing.Mobile.MobileBarcodeScanner();
			var options = new ZXing.Mobile.MobileBarcodeScanningOptions();
			var result = await scanner.Scan(options);

			// A null result leaves the entry box and the callbacks untouched.
			if (result != null)
			{
				var barcode = result.Text;
				_barcodeEntry.Text = barcode;
				if (string.IsNullOrWhiteSpace(barcode))
				{
					Toast.MakeText(this, "No data could be found in the scanned barcode", ToastLength.Short).Show();
				}
				else
				{
					if (useAsync)
					{
						await _queryBarcode2();
					}
					else
					{
						_queryBarcode();
					}
				}
			}
		}
		#endregion

		#region Keypad Handlers
		public async void OnBarcodeEntryKeyPress(object sender, View.KeyEventArgs e)
		{
			// Keys other than Enter stay unhandled so the EditText processes them normally. Every
			// Enter event, down or up, is consumed, but only the Up event with non-blank text
			// triggers the callback.
			e.Handled = false;
			if (e.KeyCode == Android.Views.Keycode.Enter)
			{
				if (e.Event.Action == Android.Views.KeyEventActions.Up)
				{
					if (string.IsNullOrWhiteSpace(_barcodeEntry.Text))
					{
						Toast.MakeText(this, "No data has been entered", ToastLength.Short).Show();
					}
					else
					{
						if (useAsync)
						{
							await _queryBarcode2();
						}
						else
						{
							_queryBarcode();
						}
					}
				}
				e.Handled = true;
			}
		}
        #endregion

        #region Searching Dialog
        protected void ShowSearchingDialog()
        {
            // Any earlier dialog is dismissed first so that only one is tracked; that call also
            // re-enables the scanner.
            DismissSearchDialog();
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage("Please wait...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            _searchingDialog.SetCancelable(false);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog($"{this.GetType().Name}.OnSearchDialogCancelEvent.");
            _searchDate = "";
            DismissSearchDialog();
        }

        protected void DismissSearchDialog()
        {
            try
            {
                if (_searchingDialog != null)
                {
                    _searchingDialog.Dismiss();
                    _searchingDialog.Dispose();
                    _searchingDialog = null;
                }
            }
            catch (Exception ex)
            {
                // Errors raised while dismissing are reported to App Center Crashes instead of
                // being thrown to the caller.
                Crashes.TrackError(ex);
            }
            finally
            {
                // Runs whether or not a dialog existed or dismissal threw, so the scanner is
                // enabled after every call.
                EnableScanner();
            }
        }
        #endregion
    }
}
