/*
 * Login screen that checks an entered code and pin, then moves to the home screen or the update
 * screen. On newer API versions it first signs in through the authentication service; only if that
 * succeeds does it run the employee login query over REST. When the device is WMS-licensed, it
 * also loads entity-level warehouse settings. The response is checked field by field, saved to
 * Database.Instance, and may lead to licence warnings that chain into ContinueLoginProcess.
 * Throughout, the login button follows the network state from NetworkStateReceiver. The hardware
 * scanner's on/off state is kept in _wasEnabled across pause, resume and recreation. A single
 * progress dialog field is shared by the show and dismiss helpers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using AlertDialog = Android.Support.V7.App.AlertDialog;
using System.Threading;
using System.Net;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Obdero.Client.Infrastructure.Services.Authentication;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity;

using String = System.String;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
	[Activity(Label = "EmployeeLoginActivity", Theme = "@style/ActivityTheme")]
	public class EmployeeLoginActivity : AppCompatActivity
	{
		private Android.Support.V7.Widget.Toolbar _toolBar;
		private Button _loginButton;
		private TextView _noConnectionLabel;

		private IAuthenticationService _authenticationService;
		private IEntityService _entityService;

		/// <summary>
		/// OnCreate is async void, so any exception here is caught below and logged both remotely
		/// and to the local debug log instead of reaching the caller.
		/// </summary>
		protected override async void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				// Both services are resolved from the same new scope created for this activity
				// instance.
				var serviceScope = Startup.CreateScope();

				_authenticationService = serviceScope.ServiceProvider.GetRequiredService<IAuthenticationService>();
				_entityService = serviceScope.ServiceProvider.GetRequiredService<IEntityService>();

				// Set our view from the "employee_login" layout resource
				SetContentView(Resource.Layout.employee_login);
				_loginButton = FindViewById<Button>(Resource.Id.buttonTryLogin);

				_noConnectionLabel = FindViewById<TextView>(Resource.Id.noConnectionLabel);

				_toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
				SetSupportActionBar(_toolBar);

				_loginButton.Touch += OnLoginTouch;
				_loginButton.RequestFocus();

				// Awaiting the scanner probe returns control to the lifecycle, so OnResume can run
				// before the connection check and battery setup below.
				await InitialiseScanner(savedInstanceState);

				if (NetworkStateReceiver.Instance.CurrentConnectionState != NetworkStateReceiver.ConnectionState.Connected)
				{
					HandleNoConnection();
				}
				else
				{
					_noConnectionLabel.Visibility = ViewStates.Gone;
				}

				var screenwidth = HelperFunctions.ScreenWidthDp();
				var screenheight = HelperFunctions.ScreenHeightDp();

				SmartSCANApp.Instance.Battery.Register();
				SmartSCANApp.Instance.Battery.SetSixtyMinsLogging(this);

				// The error dialog is informational only; login stays available afterwards.
				if (SmartSCANApp.Instance.CheckErrorInitialising())
				{
					HelperFunctions.ShowInfoDialog(
						activityInstance: this,
						title: "Error",
						messge: "There was an error initialising the application. Please contact support.",
						onClickListenerHandler: null);
				}
			}

			catch (Exception exe)
			{
				// The same location string tags both the remote error log and the local exception
				// log.
				const string location = "EmployeeLoginActivity.OnCreate";
				
				var rest = new RestServiceFunctions();
				rest.LogError(exe, location);

				DebugLogWriter.Instance.WriteExceptionLog(location, exe);
			}
		}

		/// <summary>
		/// Disables login while offline; only DataConnectionChanged with a Connected state turns
		/// the button back on.
		/// </summary>
		private void HandleNoConnection()
		{
			_noConnectionLabel.Visibility = ViewStates.Visible;
			_loginButton.Enabled = false;
		}

		/// <summary>
		/// The event handler for the network monitoring.
		/// </summary>
		/// <param name="state"></param>
		public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
		{
			// Subscribed in OnResume and removed in OnPause, so it only reacts while the screen is
			// in the foreground.
			if (state == NetworkStateReceiver.ConnectionState.Connected)
			{
				_loginButton.Enabled = true;
				_noConnectionLabel.Visibility = ViewStates.Gone;
			}
			else
			{
				HandleNoConnection();
			}
		}

		/// <summary>
		///  Hardware scanner setup, should only be on login or home page
		/// </summary>
		/// <param name="savedInstanceState"></param>
		/// <returns></returns>
		/// 
		private bool _wasEnabled = false;
		/// <summary>
		/// Set true in OnResume and false in OnPause, so InitialiseScanner can tell whether the
		/// screen is already in the foreground when its probe finishes.
		/// </summary>
		private bool _isResumed = false;
		/// <summary>
		/// Marks the scanner for enabling on first creation; after a recreate, _wasEnabled is the
		/// value that the previous instance saved.
		/// </summary>
		private async Task InitialiseScanner(Bundle savedInstanceState)
		{
			var hasScanner = await HelperFunctions.HasScannerAsync();

			// A fresh start on a device without a scanner leaves _wasEnabled false, so OnResume
			// never enables it.
			if (hasScanner && savedInstanceState == null)
			{
				_wasEnabled = true;

				// The probe may finish after OnResume has already run, so enable now if the
				// screen is in the foreground.
				if (_isResumed)
					EnableScanner();
			}
			else if (savedInstanceState != null)
			{
				// The key must match the one written in OnSaveInstanceState.
				_wasEnabled = savedInstanceState.GetBoolean("_wasEnabled", false);
			}
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean("_wasEnabled", _wasEnabled);
		}

		protected override void OnResume()
		{
			base.OnResume();
			_isResumed = true;

			NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);

			if (NetworkStateReceiver.Instance.CurrentConnectionState != NetworkStateReceiver.ConnectionState.Connected)
			{
				HandleNoConnection();
			}

			// This uses HasBuiltinScanner rather than the async probe; the call is not awaited, so
			// resume does not wait for the scanner.
			if (HelperFunctions.HasBuiltinScanner && _wasEnabled)
			{
				HelperFunctions.EnableScannerAsync("EmployeeLoginActivity.OnResume");
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			_isResumed = false;

			NetworkStateReceiver.Instance.UnregisterConnectionChange();

			if (HelperFunctions.HasBuiltinScanner)
			{
				// Records whether the scanner was on at pause time, so the next OnResume restores
				// that state.
				_wasEnabled = HelperFunctions.IsHardwareScannerEnabled();
				HelperFunctions.UnregisterSuccessfulScan();

				// The scanner stays enabled while the app holds a Freight or WMS licence; it is
				// only disabled when neither is set.
				if (!Database.Instance.FreightLicensed && !Database.Instance.WmsLicensed)
					HelperFunctions.DisableScannerAsync("EmployeeLoginActivity.OnPause");
			}
		}

		protected override void OnStop()
		{
			base.OnStop();
		}

		/// <summary>
		/// Left empty so the back button does nothing on the login screen.
		/// </summary>
		public override void OnBackPressed()
		{

		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.login_view_menu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch(item.ItemId)
			{
				case Resource.Id.login_menu_opt_about:
					var intent = new Intent(this, typeof(AboutActivity));
					StartActivity(intent);
					OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
					break;
			}

			// The base method is still called after the About screen has been started.
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Down only shows the pressed look; the login itself runs on Up.
		/// </summary>
		private async void OnLoginTouch(object sender, View.TouchEventArgs e)
		{
			if (e.Event.Action == MotionEventActions.Down)
			{
				_loginButton.Pressed = true;
			}

			if (e.Event.Action == MotionEventActions.Up)
			{
				await ProcessLoginDetailsAsync();
			}
		}

		private void HideSoftInput()
		{
			var inputMethodManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);

			// check if no view has focus:
			var view = this.CurrentFocus;
			// When nothing has focus, a new view supplies an object to read a window token from.
			if (view == null)
				view = new View(this);

			inputMethodManager.HideSoftInputFromWindow(view.ApplicationWindowToken, HideSoftInputFlags.None);
		}





		/// <summary>
		/// Checks that both fields are filled, runs the optional ERP sign-in, then the employee
		/// query. The button is disabled for the whole run and re-enabled in finally, even when an
		/// exception occurs.
		/// </summary>
		private async Task ProcessLoginDetailsAsync()
		{
			// Read user entered text				
			string loginCode = FindViewById<TextView>(Resource.Id.editTextLoginCode).Text;
			string loginPin = FindViewById<TextView>(Resource.Id.editTextLoginPin).Text;

			if (string.IsNullOrWhiteSpace(loginCode))
			{
				ShowLoginError("Please enter a login code", Resource.Id.editTextLoginCode);
				// Prevent further execution of selected code block.
				return;
			}

			if (string.IsNullOrWhiteSpace(loginPin))
			{
				ShowLoginError("Please enter a login pin", Resource.Id.editTextLoginPin);
				// Prevent further execution of selected code block.
				return;
			}

			// ShowSearchingDialog reads this text when it builds the spinner.
			_dialogText = "Welcome, please wait...";
			
			try
			{
				_loginButton.Enabled = false;

				var erpLoginSucceeded = await LoginToErpAsync(loginCode, loginPin);

				// "-1" is passed as the scan argument to the employee query.
				if (erpLoginSucceeded)
					await QueryLoginDetailsAsync(loginCode, loginPin, "-1");
			}
			catch (Exception exe)
			{
				HandleLoginException(exe);
			}
			finally
			{
				_loginButton.Enabled = true;
			}
		}

		private async Task<bool> LoginToErpAsync(string loginCode, string loginPin)
		{
			// Starts true, so API versions older than 21.20 skip this step and go straight to the
			// employee query.
			var erpLoginSucceeded = true;

			if (Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion21_20))
			{
				// new authentication service for API 21.20 and later
				try
				{
					var result = await _authenticationService.LoginAsync(loginCode, loginPin, 101); // this assumes never to run in pocket mode

					if (!result.HasSucceeded)
					{
						// A 400 status goes through the general handler, which also logs remotely
						// and reports a crash. Any other failure status is shown as a web
						// exception, which is only logged locally.
						if ((int)result.StatusCode == 400)
						{
							// exception just for display purposes
							var ex = new Exception(string.Join(',', result.Errors));
							HandleLoginException(ex);
						}
						else
						{
							// exception just for display purposes
							var webEx = new WebException(string.Join(",", result.Errors));
							HandleWebException(webEx);
						}

						// result is non-null at this point, so this always yields false.
						erpLoginSucceeded = result?.HasSucceeded ?? false;
					}
				}
				catch (Exception exe)
				{
					erpLoginSucceeded = false;
					HandleLoginException(exe);
				}
			}

			return erpLoginSucceeded;
		}

		private void ShowLoginError(string messge, int resourceToFocus)
		{
			var builder = new AlertDialog.Builder(this);

			builder.SetTitle("Login Error");
			builder.SetMessage(messge);
			builder.SetPositiveButton("ok", (sender, e) => 
			{
				FindViewById<TextView>(resourceToFocus).RequestFocus();
			});

			var modal = builder.Create();
			modal.Show();
		}

		private void EnableScanner()
		{
			if (HelperFunctions.HasBuiltinScanner)
				HelperFunctions.EnableScannerAsync("EmployeeLoginActivity.EnableScanner");
		}

		private string _searchDate = "";
		private string _dialogText = "Searching ...";

		private async Task QueryLoginDetailsAsync(string code, string pin, string scan)
		{
			// The keyboard is hidden and the spinner shown before the query starts.
			RunOnUiThread(() =>
			{
				HideSoftInput();
				ShowSearchingDialog();
			});

			// ConfigureAwait(false) means the rest may run off the UI thread, which is why
			// RunLoginQueryAsync routes its UI work through RunOnUiThread.
			await RunLoginQueryAsync(code, pin, scan).ConfigureAwait(false);
		}

		private async Task RunLoginQueryAsync(string code, string pin, string scan)
		{
			try
			{
				var rest = new RestServiceFunctions();
				// A null response means no result came back; rest keeps the last reason and code
				// for the error message.
				var response = await rest.QueryEmployeeLogin(code, pin, scan).ConfigureAwait(false);
				
				Obdero.Client.Infrastructure.Wrapper.IResult<Obdero.Contracts.Frontend.Entities.GetWarehouseSettings.IWarehouseSettings> wmsSettingsResult = null;

				// load entity-level WMS settings
				if (response?.wmsLicensed == true)
				{
					// assuming no errors thrown here as it'd be an api error (hence not catching all)
					wmsSettingsResult = await _entityService.GetWarehouseSettingsAsync(response.entityId).ConfigureAwait(false);
				}

				// Checks are made in order and the first failure shows its message and re-enables
				// the scanner. For example, a response with empId 5 and deviceId 0 passes the
				// employee check and stops at "Device not setup as a Mobility Asset".
				RunOnUiThread(() =>
				{
					try
					{
						DismissSearchDialog();

						if (response == null)
						{
							// Falls back to the numeric response code when no reason text was
							// recorded.
							string lastResonseReason = !string.IsNullOrWhiteSpace(rest.LastResponseReason) ? rest.LastResponseReason : rest.LastResponseCode.ToString();
							string message = string.Format("Last Response Reason:{0}", lastResonseReason);

							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: "No result returned. " + message,
									onClickListenerHandler: null);
							EnableScanner();
						}
						else if (response.empId <= 0)
						{
							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: "No SmartSCAN Employee or Driver found matching the login details",
									onClickListenerHandler: null);
							EnableScanner();
						}
						else if (response.deviceId == 0)
						{
							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: "Device not setup as a Mobility Asset",
									onClickListenerHandler: null);
							EnableScanner();
						}
						else if (response.branchId == 0)
						{
							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: "Device not setup against a Branch",
									onClickListenerHandler: null);
							EnableScanner();
						}
						else if (response.wmsLicensed && wmsSettingsResult?.HasSucceeded != true)
						{
							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: string.Join(System.Environment.NewLine, wmsSettingsResult.Errors.Prepend("Failed to load Entity-level WMS settings")),
									onClickListenerHandler: null);
							EnableScanner();
						}
						else if (string.IsNullOrWhiteSpace(response.token))
						{
							HelperFunctions.ShowInfoDialog(
									activityInstance: this,
									title: "Login Error",
									messge: "User is not setup correctly (missing an authentication token)",
									onClickListenerHandler: null);
							EnableScanner();
						}
						else
						{
							// Stored before any warning is shown, because CheckFreightLicensed and
							// ContinueLoginProcess read the response from Database.Instance.
							Database.Instance.LoginResponse = response;
							Database.Instance.EntityLevelWmsSettings = wmsSettingsResult?.Value;

							DebugLogWriter.Instance.WriteLog("Login Successful");

							// The warehouse check comes first; its dialog's click handler runs the
							// depot check, so a device missing both can see two warnings in turn.
							// Each licence flag is cleared right after its dialog is shown, before
							// the user clicks.
							if (response.wmsLicensed == true && response.warehouseId == 0)
							{
								HelperFunctions.ShowInfoDialog(
										this,
										"Warning",
										String.Format("Device [{0}] is licensed for WMS but is not setup against a Warehouse and cannot use WMS functions", response.deviceCode),
										CheckFreightLicensed);

								response.wmsLicensed = false;
							}
							else if (response.freightLicensed == true && response.depotId == 0)
							{
								HelperFunctions.ShowInfoDialog(
										this,
										"Warning",
										String.Format("Device [{0}] is licensed for Freight but is not setup against a Depot and cannot use Freight functions", response.deviceCode),
										ContinueLoginProcess);

								response.freightLicensed = false;
							}
							else
							{
								// Called directly with null arguments because no dialog sits in
								// between.
								ContinueLoginProcess(null, null);
							}
						}
					}
					catch (Exception exe)
					{
						HandleLoginException(exe);
					}

				});

			}
			catch (Exception exe)
			{
				HandleLoginException(exe);
			}
		}

		/// <summary>
		/// Second step of the warning chain, run when the WMS warning is dismissed; it repeats the
		/// depot check against the stored response.
		/// </summary>
		private void CheckFreightLicensed(object sender, DialogClickEventArgs args)
		{
			if (Database.Instance.LoginResponse.freightLicensed == true && Database.Instance.LoginResponse.depotId == 0)
			{
				HelperFunctions.ShowInfoDialog(
						this,
						"Warning",
						String.Format("Device [{0}] is licensed for Freight but is not setup against a Depot and cannot use Freight functions", Database.Instance.LoginResponse.deviceCode),
						ContinueLoginProcess);

				Database.Instance.LoginResponse.freightLicensed = false;
			}
			else
			{
				ContinueLoginProcess(null, null);
			}
		}

		/// <summary>
		/// A forced update opens the update screen; otherwise the home screen opens in a cleared
		/// task and the logging, device report and idle timer are started. In both cases this login
		/// screen finishes.
		/// </summary>
		private void ContinueLoginProcess(object sender, DialogClickEventArgs args)
		{
			if (Database.Instance.LoginResponse.ForceUpdate)
			{
				var intent = new Intent(this, typeof(DownloadUpdateActivity));
				StartActivity(intent);
			}
			else
			{
				var intent = new Intent(this, typeof(HomeActivity));
				// Clearing the task removes this screen from the back stack under the home screen.
				intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask);
				StartActivity(intent);
				
				DebugLogWriter.Instance.UploadZippedFiles();

				//Send 30min logging event if launched from here
				SmartSCANApp.Instance.Battery.SetThirtyMinsLogging(this);

				//Send device information for support debugging
				SendDeviceInformation();

				//Set Idle Logout Time
				IdleLogoutMonitor.Instance.SetIdleLogoutTime(Database.Instance.SmartSCANIdleTimeout);
				// The timeout is set first so the reset alarm uses the new value.
				IdleLogoutMonitor.Instance.ResetAlarm();
			}

			OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
			Finish();
		}

		private void SendDeviceInformation()
		{
			string messageTemplate = "Device Information - Manu:[{0}] Model:[{1}] Serial:[{2}] Display:[{3}]";
			string message = String.Format(messageTemplate, Build.Manufacturer, Build.Model, Build.Serial, Build.Display);

			var rest = new RestServiceFunctions();
			rest.LogInformation(message, true);

			DebugLogWriter.Instance.WriteLog(message);
		}

		/// <summary>
		/// Logs the error remotely, closes the spinner on the UI thread, shows a message chosen by
		/// the exception's exact type, and re-enables the scanner. Subclasses do not match these
		/// checks and fall to the general message. For example, an HttpRequestException whose inner
		/// exception is a WebException goes to HandleWebException.
		/// </summary>
		private void HandleLoginException(Exception ex)
		{
			var rest = new RestServiceFunctions();
			rest.LogError(ex, "EmployeeLoginActivity.QueryLoginDetails");

			RunOnUiThread(() =>
			{
				DismissSearchDialog();
			});

			//Handle Timeout & ErpConnect exceptions differently
			if (ex.GetType() == typeof(System.Threading.Tasks.TaskCanceledException))
			{
				var tcex = (System.Threading.Tasks.TaskCanceledException)ex;

				HelperFunctions.ShowInfoDialog(
						activityInstance: this,
						title: "Login Error",
						messge: "The response has take too long to be received and the login action has been cancelled",
						onClickListenerHandler: null);

				Crashes.TrackError(ex);
			}
			else if (ex.GetType() == typeof(System.Net.Http.HttpRequestException))
			{
				var httpex = (System.Net.Http.HttpRequestException)ex;

				if (httpex.InnerException != null && httpex.InnerException.GetType() == typeof(WebException))
				{
					var wex = (WebException)httpex.InnerException;
					HandleWebException(wex);
				}
				else
				{
					HelperFunctions.ShowInfoDialog(
							activityInstance: this,
							title: "Login Error",
							messge: "A HTTP exception has occured: " + httpex.Message,
							onClickListenerHandler: null);

					Crashes.TrackError(ex);
				}
			}
			else if (ex.GetType() == typeof(WebException))
			{
				var wex = (WebException)ex;
				HandleWebException(wex);
			}
			else
			{
				HelperFunctions.ShowInfoDialog(
						activityInstance: this,
						title: "Login Error",
						messge: "An error has occured with the login process. Error: " + ex.Message,
						onClickListenerHandler: null);

				Crashes.TrackError(ex);
			}

			RunOnUiThread(() =>
			{
				EnableScanner();
			});
		}

		/// <summary>
		/// Logs the message and the full exception locally and shows the error. No crash report is
		/// sent on this path.
		/// </summary>
		private void HandleWebException(WebException wex)
		{
			//Log as exception handling is still in acivity and not rest service to be caught by singleton
			DebugLogWriter.Instance.WriteLog(String.Format("EmployeeLoginActivity.QueryLoginDetails WebExcetion: {0}", wex.Message));
			DebugLogWriter.Instance.WriteExceptionLog("EmployeeLoginActivity.QueryLoginDetails WebExcetion", wex);

			HelperFunctions.ShowInfoDialog(
					activityInstance: this,
					title: "Login Error",
					messge: "A web exception has occured: " + wex.Message,
					onClickListenerHandler: null);
		}

		/// <summary>
		/// Shows the spinner, waits one second on a background task, then opens the home screen
		/// without contacting any service.
		/// </summary>
		private void PretendLogin()
		{
			ShowSearchingDialog();

			var task = new Task(() =>
			{
				Thread.Sleep(1000);
				RunOnUiThread(() =>
						{
							DismissSearchDialog();
							var intent = new Intent(this, typeof(HomeActivity));
							intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearTask);
							StartActivity(intent);
							OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
							Finish();
						});
			});

			task.Start();
		}

		private void ShowSearchingDialog()
		{
			// Stamped when the spinner opens and cleared when it is cancelled.
			_searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
			
			//Dialog box so its all handled here instead of Async
			_searchingDialog = new ProgressDialog(this);
			_searchingDialog.SetMessage(_dialogText);
			_searchingDialog.Indeterminate = true;
			_searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			// Cancelling only closes the spinner; a query already running still completes and
			// handles its response.
			_searchingDialog.SetCancelable(true);
			_searchingDialog.CancelEvent += OnSearchDialogCancelEvent;

			_searchingDialog.Show();
		}

		private void OnSearchDialogCancelEvent(object sender, EventArgs e)
		{
			DebugLogWriter.Instance.WriteLog("EmployeeLoginActivity.OnSearchDialogCancelEvent.");
			_searchDate = "";
			DismissSearchDialog();
		}

		private ProgressDialog _searchingDialog;

		/// <summary>
		/// Nulling the field after dismissal means repeated calls, from cancel and from the query
		/// paths, do nothing; any failure is only logged.
		/// </summary>
		private void DismissSearchDialog()
		{
			try
			{
				if(_searchingDialog != null)
				{
					_searchingDialog.Dismiss();
					_searchingDialog.Dispose();
					_searchingDialog = null;
				}
			}
			catch (Exception exe)
			{
				DebugLogWriter.Instance.WriteLog(String.Format("EmployeeLoginActivity.QueryLoginDetails Excetion: {0}", exe)); 
			}
		}
	}
}
