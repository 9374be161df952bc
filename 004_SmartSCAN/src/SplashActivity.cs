/*
 * Shows the splash layout, even over the lock screen, while the application object initialises. It
 * then opens the About screen when Database.BaseUrl is blank, or the employee login otherwise, and
 * finishes. The completion handler is attached only when the app reports that none is registered,
 * and it is detached in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace SmartSCAN
{
    /// <summary>
    /// Splashscreen activity
    /// </summary>
    [Activity(
        MainLauncher = true,
        Theme = "@style/Theme.Splash",
        NoHistory = true,
        Exported = true)]
    public class SplashActivity : Activity
    {
        private SmartSCANApp _app;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.AddFlags(WindowManagerFlags.ShowWhenLocked | WindowManagerFlags.TurnScreenOn);
            SetContentView(Resource.Layout.splashscreen);
            _app = (SmartSCANApp)Application;
            if (!_app.IsApplicationInitialisedRegistered)
            {
                _app.ApplicationInitialised += OnApplicationInitialised;
            }
            _app.InitialiseApplication(this);
        }
        private void OnApplicationInitialised()
        {
            if (string.IsNullOrWhiteSpace(Database.BaseUrl))
            {
                StartActivity(new Intent(this, typeof(AboutActivity)));
            }
            else
            {
                StartActivity(new Intent(this, typeof(EmployeeLoginActivity)));
            }
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            // The activity is declared NoHistory and is also finished here, so pressing Back on
            // the next screen does not return to the splash.
            Finish();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _app.ApplicationInitialised -= OnApplicationInitialised;
        }
    }
}
