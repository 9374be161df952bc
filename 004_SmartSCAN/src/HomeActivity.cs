/*
 * Hosts the signed-in home screen. OnCreate places a new HomeFragment in the container and
 * forwards any ErrorMsg extra from the launching Intent as that fragment's arguments. While the
 * screen is in the foreground, OnResume sends built-in scanner reads to the fragment's
 * ParseScannedBarcode and network changes to a toast, and OnPause removes both. The toolbar menu
 * either opens the main menu on top of this screen or asks to log out. A confirmed logout calls
 * the logout service behind a spinner, clears the stored login and restarts the login screen in a
 * fresh task.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AlertDialog = Android.App.AlertDialog;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace SmartSCAN
{
    [Activity(Label = "Obdero SmartSCAN", Theme = "@style/ActivityTheme")]
    public class HomeActivity : AppCompatActivity
    {
        private Toolbar _toolBar;
        /// <summary>
        /// Replaced with a new instance in every OnCreate, and OnResume registers this instance's
        /// ParseScannedBarcode, so scans reach the fragment added here.
        /// </summary>
        private HomeFragment _homeFrag;

        /// <summary>
        /// Created by ShowSearchingDialog and released by DismissSeachDialog, which sets it to
        /// null.
        /// </summary>
        private ProgressDialog _searchingDialog;
        private string _searchDate = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_home);

            _toolBar = FindViewById<Toolbar>(Resource.Id.toolBarHome);

            SetSupportActionBar(_toolBar);

            FragmentManager fragmentManager = SupportFragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();
            _homeFrag = new HomeFragment();

            // Check Error
            string error = Intent.GetStringExtra("ErrorMsg");
            // A blank or missing message leaves Arguments unset, so the fragment receives no
            // bundle at all.
            if (!string.IsNullOrWhiteSpace(error))
            {
                var bundle = new Bundle();
                bundle.PutString("ErrorMsg", error);
                // The arguments are attached before the transaction commits, while the fragment
                // has not yet been added.
                _homeFrag.Arguments = bundle;
            }

            // On a fresh start the container is empty, so the fragment is added. After recreation
            // the system restores the previous fragment into the container, and Replace swaps it
            // for the new instance held in _homeFrag.
            if (savedInstanceState == null)
            {
                fragmentTransaction.Add(Resource.Id.containerFragment, _homeFrag).Commit();
            }
            else
            {
                fragmentTransaction.Replace(Resource.Id.containerFragment, _homeFrag).Commit();
            }
        }

        /// <summary>
        /// Scan handling and network notices are dropped while paused so they do not reach a hidden
        /// screen. OnResume registers them again.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            NetworkStateReceiver.Instance.UnregisterConnectionChange();

            // Unregister scan
            if (HelperFunctions.HasBuiltinScanner && HelperFunctions.IsScanningAllowed)
            {
                // This uses the same test as OnResume, so registration and removal stay paired as
                // long as those two flags do not change in between.
                HelperFunctions.UnregisterSuccessfulScan();
                HelperFunctions.DisableScannerAsync("HomeActivity.OnPause");
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Register network changed event
            NetworkStateReceiver.Instance.RegisterConnectionChange(DataConnectionChanged);

            // Check for scanner
            if (HelperFunctions.HasBuiltinScanner && HelperFunctions.IsScanningAllowed)
            {
                // The callback is a method of the current fragment, and OnCreate builds a new
                // fragment each time, so the callback is registered again on every resume.
                HelperFunctions.RegisterSuccessfulScan(_homeFrag.ParseScannedBarcode);
                // Enable scanner
                HelperFunctions.EnableScannerAsync("HomeActivity.OnResume");
            }
        }

        public void DataConnectionChanged(NetworkStateReceiver.ConnectionState state)
        {
            // Runs once for each connection change reported while the screen is resumed.
            Toast.MakeText(this, "Network " + NetworkStateReceiver.StateDescription(state), ToastLength.Long).Show();
        }

        /// <summary>
        /// Because base is not called, the default back behaviour, which would finish this
        /// activity, never runs.
        /// </summary>
        public override void OnBackPressed()
        {
            // Must be logged in, don't allow locking with back button
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_employee_login, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // This only asks for confirmation; the logout work runs in HandleLogout if Yes is
                // chosen.
                case Resource.Id.action_logout:
                    OnLogoutButtonPress();
                    break;

                case Resource.Id.action_main_menu:
                    // show main menu
                    var mainMenuActivityIntent = new Intent(this, typeof(MainMenuActivity));
                    // MainMenuActivity is pushed on top, and this screen stays in the back stack
                    // underneath it.
                    StartActivity(mainMenuActivityIntent);
                    OverridePendingTransition(Resource.Animation.animate_slide_in_right, Resource.Animation.animate_slide_out_right);
                    break;
            }

            // Reached for every menu item, including the two handled above.
            return base.OnOptionsItemSelected(item);
        }

        private void OnLogoutButtonPress()
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetTitle("Logout");
            dialog.SetMessage("Are you sure you want to logout?");
            // Choosing No closes the dialog with no further action.
            dialog.SetPositiveButton("Yes", HandleLogout);
            dialog.SetNegativeButton("No", HelperFunctions.DoNothingDialogButtonClick);
            var alertDialog = dialog.Create();
            alertDialog.Show();
        }

        /// <summary>
        /// This is async void because it is a dialog click handler. Every exception from the logout
        /// sequence is caught below, so none escapes to the caller.
        /// </summary>
        private async void HandleLogout(object sender, DialogClickEventArgs args)
        {
            ShowSearchingDialog();

            try
            {
                await RestServiceFunctions.LogoutEmployeeAsync(false);

                // Back On Ui
                DebugLogWriter.Instance.WriteLog("Logout Sucessful");
                // The stored login is cleared only after the service call has completed without
                // throwing. On failure the user stays logged in on this screen.
                Database.Instance.LoginResponse = null;

                // Return Login Screen
                Intent intent = new Intent(this, typeof(EmployeeLoginActivity));
                // Clear the activity stack
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                // ClearTask together with NewTask removes this and every other activity in the
                // task, so Back from the login screen cannot return here.
                StartActivity(intent);
                OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);

                DismissSeachDialog();
            }
            catch (Exception ex)
            {
                DismissSeachDialog();
                DebugLogWriter.Instance.WriteLog($"{nameof(HomeActivity)}.{nameof(HandleLogout)} Exception:" + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog($"{nameof(HomeActivity)}.{nameof(HandleLogout)}", ex);
                // The dialog message is left empty; the details go only to the debug and exception
                // logs written above.
                HelperFunctions.ShowInfoDialog(this, "Logout Error", "", null);
            }
        }

        //------------------------------------------------------ Other ------------------------------------
        private void ShowSearchingDialog()
        {
            _searchDate = DateTime.Now.ToString("yyymmddHHmmssffff");
            _searchingDialog = new ProgressDialog(this);
            _searchingDialog.SetMessage("Logging Out ...");
            _searchingDialog.Indeterminate = true;
            _searchingDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            // Because the dialog is cancelable, Back or a tap outside it raises CancelEvent.
            // Cancelling only closes the dialog; the awaited logout call keeps running and can
            // still open the login screen.
            _searchingDialog.SetCancelable(true);
            _searchingDialog.CancelEvent += OnSearchDialogCancelEvent;
            _searchingDialog.Show();
        }

        private void OnSearchDialogCancelEvent(object sender, EventArgs e)
        {
            DebugLogWriter.Instance.WriteLog($"{nameof(HomeActivity)}.{nameof(OnSearchDialogCancelEvent)}.");
            _searchDate = "";
            DismissSeachDialog();
        }

        private void DismissSeachDialog()
        {
            // Both the cancel handler and HandleLogout call this method, so the null check makes
            // the second call do nothing.
            if (_searchingDialog != null)
            {
                _searchingDialog.Dismiss();
                _searchingDialog.Dispose();
                _searchingDialog = null;
            }
        }
    }
}
