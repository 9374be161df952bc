/*
 * Shows device, version, destination and login details, and sets the server the app talks to from
 * an encrypted setup barcode. The barcode can come from the device's built-in scanner or from a
 * camera scanner started by the setup button. Both paths reach
 * ParseAndCheckDestinationUrlFromScannedBarcode, which DES-decrypts the Base64 text, splits it at
 * the first '#' into a destination URL and a client token, and asks the user to confirm. On
 * confirmation GetAndSaveSettingsAsync fetches settings from that URL and stores them.
 * ShowLoginScreen then restarts at employee login if the stored base URL differs from _baseURL,
 * the value captured in OnCreate.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Obdero.WebAPI.DTO;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.Misc;
using ZXing.Mobile;

namespace SmartSCAN
{
    [Activity(Label = "AboutActivity", Theme = "@style/ActivityTheme")]
    public class AboutActivity : Activity
    {
        Button _setupButton;
        CheckBox _quietModeChkBox;
        /// <summary>
        /// Set in OnCreate only when a base URL already exists, so it stays null on an unconfigured
        /// start. ShowLoginScreen compares the newly stored URL against it, which means any first
        /// successful setup counts as a change.
        /// </summary>
        string _baseURL;

        /// <summary>
        /// Key and IV handed to the DES decryptor in DESDecrypt. DES needs an 8-byte key and an
        /// 8-byte IV, so these strings must stay 8 ASCII characters and match what was used to
        /// encrypt the setup barcodes.
        /// </summary>
        private byte[] _byteKey = Encoding.ASCII.GetBytes("KEY_HERE");
        private byte[] _byteVector = Encoding.ASCII.GetBytes("IV_HERE_");

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.About);

            FindViewById<TextView>(Resource.Id.AboutDeviceIDandTypeTextView).Text = Database.DeviceIDAndTypeString;            
			FindViewById<TextView>(Resource.Id.AboutVersionTextView).Text = Database.AppVersionSummary;
			FindViewById<TextView>(Resource.Id.DestinationAddressTextView).Text = Database.DisplayDestination;
			FindViewById<TextView>(Resource.Id.AboutInstalledTextView).Text = HelperFunctions.DotNetTimeUTC(SmartSCANApp.PInfo.LastUpdateTime).ToLocalTime().ToString();
            FindViewById<TextView>(Resource.Id.AboutNetworkStateTextView).Text = NetworkStateReceiver.Instance.CurrentStateDescription;
            _quietModeChkBox = FindViewById<CheckBox>(Resource.Id.AboutQuietModeChkBox);

            // The quiet-mode checkbox is anchored below the last visible detail row: the depot row
            // when logged in, otherwise the installed row, because the branch, warehouse and depot
            // rows are hidden when there is no login response.
            var layout = (RelativeLayout.LayoutParams)_quietModeChkBox.LayoutParameters;
            if (Database.Instance.LoginResponse != null)
            {
				FindViewById<TextView>(Resource.Id.AboutUserTextView).Text = Database.Instance.LoginResponse.deviceCode;
				FindViewById<TextView>(Resource.Id.AboutBranchTextView).Text = Database.Instance.LoginResponse.branchName;
				FindViewById<TextView>(Resource.Id.AboutWarehouseTextView).Text = Database.Instance.LoginResponse.whName;
				FindViewById<TextView>(Resource.Id.AboutDepotTextView).Text = Database.Instance.LoginResponse.depotName;

                // With a login present the setup button is hidden, so the camera path cannot be
                // reached. Built-in scanner reads still arrive through the callback registered in
                // OnResume.
                FindViewById<Button>(Resource.Id.AboutSetupButton).Visibility = ViewStates.Gone;                
                layout.AddRule(LayoutRules.Below, FindViewById<TextView>(Resource.Id.AboutDepotTextView).Id);
            }
            else
            {
                FindViewById<TextView>(Resource.Id.AboutUserTextView).Text = string.Empty;
                FindViewById<TextView>(Resource.Id.AboutBranchTextView).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.AboutBranchLabelTextView).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.AboutWarehouseTextView).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.AboutWarehouseLabelTextView).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.AboutDepotTextView).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.AboutDepotLabelTextView).Visibility = ViewStates.Gone;
                layout.AddRule(LayoutRules.Below, FindViewById<TextView>(Resource.Id.AboutInstalledTextView).Id);

                // With no login the destination label gets a scan hint appended, since the setup
                // button stays visible in this case.
                TextView setupButton = FindViewById<TextView>(Resource.Id.DestinationAddressLabelTextView);
                setupButton.Text = setupButton.Text + " (Scan To Configure)";
            }

            // Must be fetched before InitialiseScanner runs, because InitialiseScanner attaches
            // the click handler to this field.
            _setupButton = FindViewById<Button>(Resource.Id.AboutSetupButton);

            _quietModeChkBox.Checked = Database.Instance.QuietMode;
            // Each click writes the checkbox state straight to Database; there is no separate save
            // step.
            _quietModeChkBox.Click += (sender, e) => { Database.Instance.QuietMode = _quietModeChkBox.Checked; };

            if (SmartSCANApp.Instance.CheckErrorInitialising())
            {
                HelperFunctions.ShowInfoDialog(this, "Error", "There was an error initialising the application. Please contact support.");
            }

            InitialiseScanner();

            // With no base URL the built-in scanner stays disabled until OK on the info dialog
            // runs OkDialogButtonClick, so no scan is handled while the dialog is open.
            if (String.IsNullOrWhiteSpace(Database.BaseUrl))
            {
                DisableScanner();
                HelperFunctions.ShowInfoDialog(this, "Client URL Not Setup", "Please scan Client URL barcode before using SmartSCAN", OkDialogButtonClick);
            }
            else
            {
                EnableScanner();
                _baseURL = Database.BaseUrl;
            }
        }

        #region scanner
        void InitialiseScanner()
        {
            _setupButton.Click += OnSetupButtonClick;
        }

        /// <summary>
        /// Both this and DisableScanner return at once on devices without a built-in scanner; the
        /// camera path needs neither.
        /// </summary>
        protected void EnableScanner()
        {
            if (!HelperFunctions.HasBuiltinScanner)
                return;

            HelperFunctions.EnableScannerAsync("AboutActivity.EnableScanner");
        }

        protected void DisableScanner()
        {
            if (!HelperFunctions.HasBuiltinScanner)
                return;

            HelperFunctions.DisableScannerAsync("AboutActivity.DisableScanner");
        }

        /// <summary>
        /// OK handler for the 'Client URL Not Setup' dialog. It re-enables the scanner that
        /// OnCreate disabled.
        /// </summary>
        void OkDialogButtonClick(object sender, DialogClickEventArgs args)
        {
            EnableScanner();
        }
        #endregion

        public override void OnBackPressed()
        {
            // We do not allow user to go back until desitination URL is setup
            if (!String.IsNullOrWhiteSpace(Database.BaseUrl))
                base.OnBackPressed();
        }

        #region Events / Overridden Methods
        protected override void OnResume()
        {
            base.OnResume();

            if (HelperFunctions.HasBuiltinScanner)
            {
                // The scan callback is registered on resume and removed on pause, so built-in
                // scans reach this activity only while it is in the foreground. The scanner is
                // enabled only once a base URL exists, matching the rule in OnCreate.
                HelperFunctions.RegisterSuccessfulScan(ParsedEMDKScannedBarcode);

                if (!String.IsNullOrWhiteSpace(Database.BaseUrl))
                    HelperFunctions.EnableScannerAsync("AboutActivity.OnResume");
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (HelperFunctions.HasBuiltinScanner)
            {
                HelperFunctions.UnregisterSuccessfulScan();
                HelperFunctions.DisableScannerAsync("AboutActivity.OnPause");
            }
        }
        #endregion

        #region Scanner Events / Overridden Methods
        /// <summary>
        /// Camera scan path. MobileBarcodeScanner is initialised with the application before each
        /// scan, and a null result is ignored.
        /// </summary>
        async void OnSetupButtonClick(object sender, EventArgs e)
        {
            MobileBarcodeScanner.Initialize(Application);

            var scanner = new MobileBarcodeScanner();
            scanner.CancelButtonText = "Cancel";
            var result = await scanner.Scan();
            if (result != null)
                ParseAndCheckDestinationUrlFromScannedBarcode(result.Text);
        }

        void ParsedEMDKScannedBarcode(string barcode)
        {
            // Parsing shows dialogs, so the built-in scanner callback posts its work to the UI
            // thread.
            RunOnUiThread(() => ParseAndCheckDestinationUrlFromScannedBarcode(barcode));
        }

        /// <summary>
        /// Restarts at EmployeeLoginActivity on a cleared task only when the stored base URL
        /// differs from the one seen in OnCreate. Rescanning the same URL leaves this screen open.
        /// </summary>
        void ShowLoginScreen()
        { 
            if (Database.BaseUrl != _baseURL)
            {
                var intent = new Intent(this, typeof(EmployeeLoginActivity));
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
                OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
                this.Finish();
            }
        }
        #endregion

        /// <summary>
        /// Expects the decrypted text in the form '&lt;url&gt;#&lt;token&gt;'. The URL part gets a
        /// trailing '/' if it lacks one. For example, decrypted 'X#abc' gives URL 'X/' and token
        /// 'abc'.
        /// </summary>
        private void ParseAndCheckDestinationUrlFromScannedBarcode(string barcode)
        {
            string scannedText = string.Empty;
            string destinationURL = string.Empty;
            string clientAuthToken = string.Empty;

            try
            {
                scannedText = DESDecrypt(barcode);

                int hashIndex = scannedText.IndexOf("#");

                // IndexOf returns -1 when there is no '#', and 0 means the URL part is empty. Both
                // cases, plus any barcode DESDecrypt could not decode (it returns an empty
                // string), are reported to App Center with the decrypted text.
                if (hashIndex <= 0)
                {
					var exception = new ArgumentOutOfRangeException("hashIndex");
					var crashProperties = HelperFunctions.AppCenterBasics("AboutActivity.ParseScannedBarcode");
					crashProperties.Add("Decrypted Barcode", $"[{scannedText}]");
					Crashes.TrackError(exception, crashProperties);

	                var builder = new AlertDialog.Builder(this);
	                builder.SetTitle($"Invalid Setup Barcode");
					builder.SetMessage($"No parsing details could be found");
					var dialog = builder.Create();
					dialog.Show();
				}
                else
                {
                    // Destination URL
                    destinationURL = scannedText.Substring(0, hashIndex);
                    destinationURL = destinationURL.EndsWith("/") ? destinationURL : destinationURL + "/";

                    // Client Authorisation Token
                    clientAuthToken = scannedText.Substring(hashIndex + 1, scannedText.Length - hashIndex - 1);

                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle($"Setup Application");
                    string message = $"Are you sure you want to connect to:{System.Environment.NewLine}{System.Environment.NewLine}{destinationURL}";
                    builder.SetMessage(message);
                    // Declining re-enables the built-in scanner when the device has one, so
                    // another barcode can be scanned.
                    builder.SetNegativeButton("No", (senderALert, args) =>
					{
						if (HelperFunctions.HasBuiltinScanner)
							HelperFunctions.EnableScannerAsync("AboutActivity.ParseScannedBarcode");
					});

                    // Confirming rebuilds the token from scannedText with the same expression,
                    // then fetches and saves the settings for the chosen URL.
                    builder.SetPositiveButton("Yes", async (senderAlert, args) =>
                    {
                        string tempClientAuthToken = scannedText.Substring(hashIndex + 1, scannedText.Length - hashIndex - 1);
                        await GetAndSaveSettingsAsync(destinationURL, tempClientAuthToken);
                    });

					// The scanner is enabled while the confirmation dialog is still open.
					HelperFunctions.EnableScannerAsync("AboutActivity.ParseScannedBarcode");
					Dialog dialog = builder.Create();
                    dialog.Show();
                }
            }
            catch (Exception e)
            {
				string methodName = "AboutActivity.ParseScannedBarcode";
				var restFunc = new RestServiceFunctions();
				restFunc.LogError(e, methodName);
				DebugLogWriter.Instance.WriteExceptionLog(methodName, e);
				HelperFunctions.ShowInfoDialog(this, "App Exception", e.Message);
				var crashProperties = HelperFunctions.AppCenterBasics(methodName);
				// Only the part before the first '#' is attached, which keeps the token out of the
				// crash report. scannedText is still empty if DESDecrypt itself threw.
				crashProperties.Add("Decrypted Barcode", $"[{scannedText.Split('#')[0]}]");
				Crashes.TrackError(e, crashProperties);
			}
        }

        /// <summary>
        /// Does nothing for an empty URL. A failed fetch is turned into an InitialSettings carrying
        /// the exception message, so a single Error check decides between storing and showing an
        /// error. The progress dialog is dismissed in finally whether or not the fetch threw.
        /// </summary>
        private async Task GetAndSaveSettingsAsync(string destinationURL, string clientAuthToken)
        {
            if (!string.IsNullOrEmpty(destinationURL))
            {
                ProgressDialog progress = HelperFunctions.ShowProgressDialog(this, "Please wait...");

                InitialSettings initialSettings;

                try
                {
                    var restFunctions = new RestServiceFunctions();
                    var settings = await restFunctions.GetSettingsAsync(destinationURL, clientAuthToken);
                    initialSettings = settings;
                }
                catch (Exception e)
                {
                    initialSettings = new InitialSettings { Error = e.Message };
                }
                finally
                {
                    HelperFunctions.DismissProgressDialog(ref progress);
                }

                if (string.IsNullOrEmpty(initialSettings.Error))
                {
                    FindViewById<TextView>(Resource.Id.DestinationAddressTextView).Text = Database.DisplayDestination;
                    
                    // The URL, ERP URL, token and API version are stored before ShowLoginScreen,
                    // because it reads Database.BaseUrl to decide whether to restart.
                    Database.Instance.StoreBaseUrl(destinationURL);
                    Database.Instance.StoreErpUrl(initialSettings.ErpApiService);
                    Database.Instance.StoreClientSecretAuth(clientAuthToken);
                    Database.Instance.StoreApiVersion(initialSettings.DeviceApiVersion);

                    ShowLoginScreen();
                }
                else
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetTitle($"App Setup");

                    string message = initialSettings.Error;
                    builder.SetMessage(message);
                    // OK only closes the dialog; nothing has been stored at this point.
                    builder.SetNegativeButton("Ok", (senderALert, args) =>
                    {
                        return;
                    });
                    
                    Dialog dialog = builder.Create();
                    dialog.Show();
                }
            }
        }

        /// <summary>
        /// Reverses Base64 and then DES using _byteKey and _byteVector, and returns the result as
        /// ASCII text. Blank input, invalid Base64 and a failed decrypt (for example, bad padding
        /// from a mismatched key) all return an empty string, which the caller handles the same as
        /// a barcode with no '#'.
        /// </summary>
        private string DESDecrypt(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            MemoryStream MStream = new MemoryStream();

            byte[] inputByteArray = new byte[value.Length];
            try
            {
                inputByteArray = Convert.FromBase64String(value);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            byte[] originalByteArray;
            try
            {
                CryptoStream CStream = new CryptoStream(MStream, DES.CreateDecryptor(_byteKey, _byteVector), CryptoStreamMode.Write);
                CStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock decrypts the last block and removes its padding. Without it, the
                // final bytes would never reach MStream.
                CStream.FlushFinalBlock();
                originalByteArray = MStream.ToArray();

                MStream.Close();
                MStream.Close();
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return Encoding.ASCII.GetString(originalByteArray);
        }
    }
}
