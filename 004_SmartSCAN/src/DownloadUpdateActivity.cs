/*
 * Downloads an application update package and hands it to the system installer. Each resume
 * rechecks whether installs from unknown sources are allowed and, if not, offers to open security
 * settings. Otherwise CheckInstallUpdate offers an already downloaded file, starts downloading at
 * once when the login response forces an update, or asks first. StartDownload runs on a background
 * task and relays RestServiceFunctions progress events to the status text and progress bar through
 * RunOnUiThread; on success it opens the installer. _downloading stops OnResume from restarting
 * the flow mid-download, and _exitUpdate, set in OnDestroy, makes the task skip its success and
 * failure dialogs.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using SmartSCAN.Misc;
using System;
using System.IO;
using System.Threading.Tasks;
using SmartSCAN.Activities.DTClasses;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
    [Activity(Label = "DownloadUpdateActivity", Theme = "@style/ActivityTheme")]
    public class DownloadUpdateActivity : Activity
    {
        TextView _status;
        ProgressBar _progress;
        /// <summary>
        /// Set in CheckInstallUpdate; StartDownload and PromptInstall both rely on it being set
        /// first.
        /// </summary>
        string _donwloadFilePath;
		bool _exitUpdate;
		bool _downloading;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Keeps the screen on and lets the activity show over the lock screen and wake the
			// display while the update runs.
			Window.AddFlags(WindowManagerFlags.KeepScreenOn | WindowManagerFlags.ShowWhenLocked | WindowManagerFlags.TurnScreenOn);

			SetContentView(Resource.Layout.SoftwareUpdate);
			_status = FindViewById<TextView>(Resource.Id.SoftwareUpdateStatusTextView);
			_progress = FindViewById<ProgressBar>(Resource.Id.SoftwareUpdateProgressBar);
            IdleLogoutMonitor.Instance.CancelAlarm();

            if (savedInstanceState == null)
			{
				_status.Text = "Contacting Server";
			}
		}

		void ShowUnknownSourcesSetup(object sender, DialogClickEventArgs args)
		{
            StartActivity(new Intent(Android.Provider.Settings.ActionSecuritySettings));
		}

		/// <summary>
		/// Coming back from security settings runs this again, so the setting is rechecked. The
		/// _downloading guard stops a resume during a download from showing the prompts again.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			if (_downloading)
				return;

			// The setting reads 1 when unknown-source installs are allowed; any other value shows
			// the settings dialog.
			var nonMarketAppsEnabled = Settings.Secure.GetInt(ContentResolver, Settings.Secure.InstallNonMarketApps) == 1;
			if (nonMarketAppsEnabled == false)
			{
				var restFunc = new RestServiceFunctions();
				restFunc.LogInformation("SOFTWARE UPDATE - Install Unknown Sources NOT selected");

				var builder = new AlertDialog.Builder(this);
				builder.SetTitle($"Install Update");
				builder.SetMessage("Device must be set to allow installation of UNKNOWN SOURCES to proceed. Do you wish to open security settings?");
				builder.SetNegativeButton("No", new EventHandler<DialogClickEventArgs>(DontDownload));
				builder.SetPositiveButton("Yes", new EventHandler<DialogClickEventArgs>(ShowUnknownSourcesSetup));
				Dialog dialog = builder.Create();
				dialog.Show();
				return;
			}

			CheckInstallUpdate();
		}
		
		void CheckInstallUpdate()
		{
			var restFunc = new RestServiceFunctions();
			restFunc.LogInformation("SOFTWARE UPDATE - Install Unknown Sources selected");

			// A fixed file name in the debug log folder, so an earlier download is found here and
			// either reused or overwritten.
			_donwloadFilePath = Path.Combine(DebugLogWriter.Instance.DefaultFolderPath, $"jaixpud-update.apk");

			if (File.Exists(_donwloadFilePath))
			{
				var builder = new AlertDialog.Builder(this);
				builder.SetTitle($"Install Update");
				builder.SetMessage("An update has already been downloaded. Would you like to install this, or download again?");
				builder.SetNegativeButton("Install", new EventHandler<DialogClickEventArgs>(InstallUpdate));
				builder.SetPositiveButton("Download", new EventHandler<DialogClickEventArgs>(DownloadUpdate));
			
				Dialog dialog = builder.Create();
				dialog.Show();
			}
			else 
			{
                // Requires Database.Instance.LoginResponse to be set. With ForceUpdate the
                // download starts without asking the user.
                if (Database.Instance.LoginResponse.ForceUpdate)
                {
                    DownloadUpdate(null, null);
                }
                else 
                { 
    				var builder = new AlertDialog.Builder(this);
    				builder.SetTitle($"Install Update");
    				builder.SetMessage($"Are you sure you wish to download and install a software update?");
    				builder.SetNegativeButton("No", new EventHandler<DialogClickEventArgs>(DontDownload));
    				builder.SetPositiveButton("Yes", new EventHandler<DialogClickEventArgs>(DownloadUpdate));

    				Dialog dialog = builder.Create();
    				dialog.Show();
                }
			}
		}

		public override void OnBackPressed()
		{
			// do nothing. The user must select an option
		}

		protected override void OnDestroy()
		{
			// Set before the download is stopped, so when the background task returns it skips its
			// success and failure dialogs for this finished activity.
			_exitUpdate = true;
			RestServiceFunctions.StopDownload();
			base.OnDestroy();
		}

		void DontDownload(object sender, DialogClickEventArgs args)
		{
			Finish();
			OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
		}

		void InstallUpdate(object sender, DialogClickEventArgs args)
		{
			var restFunc = new RestServiceFunctions();
			restFunc.LogInformation("SOFTWARE UPDATE - Install downloaded updated", true);

			DebugLogWriter.Instance.WriteLog($"install downloaded updated");
			PromptInstall();
		}

		void DownloadUpdate(object sender, DialogClickEventArgs args)
		{
			var restFunc = new RestServiceFunctions();
			restFunc.LogInformation("SOFTWARE UPDATE - Download Update");

			StartDownload();
		}

		void StartDownload()
		{
			// Set before the task starts and cleared in its finally block, whatever the outcome.
			_downloading = true;
			Task.Run(async () =>
			{
				try
				{
					var rest = new RestServiceFunctions();
					rest.DownloadStarted += DownloadStarted;
					rest.PercentageDownloaded += PercentageDownloaded;
					rest.DownloadFinished += DownloadFinished;

					bool success = false;
                    // File.Create truncates any earlier download. The stream is closed before
                    // success is checked, so the delete or the installer works on a closed file.
                    using (var fs = File.Create(_donwloadFilePath))
                    {
                        success = await rest.DownloadUpdate(fs);
                    }

					rest.DownloadStarted -= DownloadStarted;
					rest.PercentageDownloaded -= PercentageDownloaded;
					rest.DownloadFinished -= DownloadFinished;

					if (!success)
					{
						try
						{ 
							// A failed download leaves a partial file. It is deleted, ignoring
							// errors, so CheckInstallUpdate does not later offer it as already
							// downloaded.
							File.Delete(Android.Net.Uri.Parse("file://" + _donwloadFilePath).Path);
						}
						catch (Exception)
						{
						}

						if (!_exitUpdate)
						{
							RunOnUiThread(new Action(() =>
							{
								var builder = new AlertDialog.Builder(this);
								builder.SetTitle($"Install Update");
								builder.SetMessage("The software update could not be downloaded.");
								// Not cancelable, so OK is the only way out, and OK closes the
								// activity through DontDownload.
								builder.SetCancelable(false);
								builder.SetPositiveButton("OK", new EventHandler<DialogClickEventArgs>(DontDownload));
								Dialog dialog = builder.Create();
								dialog.Show();
							}));
						}
					}

					if (success && !_exitUpdate)
					{
						RunOnUiThread(new Action(() => PromptInstall()));
					}
				}
				catch (ResponseFailedException e)
				{
					// Shows the failing request, status code and message in a dialog as well as
					// writing them to the debug log.
					string logMessage = $"At:{e.RequestFunction}{System.Environment.NewLine}Error:{e.StatusCode}{System.Environment.NewLine}{e.Message}";
					DebugLogWriter.Instance.WriteLog($"DownloadUpdateActivity.StartDownload ResponseFailedException: {logMessage}");
					RunOnUiThread(new Action(() => HelperFunctions.ShowInfoDialog(this, "Api Request Failure", logMessage)));
				}
				catch (Exception ex)
				{
					DebugLogWriter.Instance.WriteLog($"DownloadUpdateActivity.StartDownload Exception: {ex.Message}");
					DebugLogWriter.Instance.WriteExceptionLog("DownloadUpdateActivity.StartDownload", ex);
					RunOnUiThread(new Action(() => HelperFunctions.ShowInfoDialog(this, "DownloadUpdateActivity.StartDownload", ex.ToString())));
				}
				finally
				{
					_downloading = false;
				}
			});
		}

		void PromptInstall()
		{
			var promptInstall = new Intent(Intent.ActionView)
			                    .SetDataAndType(Android.Net.Uri.Parse("file://" + _donwloadFilePath),
		                                        "application/vnd.android.package-archive");

			StartActivity(promptInstall);
		}

		void DownloadStarted(object sender, long size)
		{
			var restFunc = new RestServiceFunctions();
			restFunc.LogInformation("SOFTWARE UPDATE - Download started - " + FormatBytes(size));

			RunOnUiThread(new Action(delegate
			{
				_status.Text = "Download Started - Size:" + FormatBytes(size);
				// A maximum of 100 matches the percentage values that PercentageDownloaded writes
				// to Progress.
				_progress.Max = 100;
			}));
		}

		/// <summary>
		/// Uses decimal units: below 1000 shows bytes, up to 1,000,000 shows kB, and anything
		/// larger shows MB. For example, 1500 gives '1.5kB' and 2500000 gives '2.5MB'.
		/// </summary>
		string FormatBytes(long size)
		{
			if (size < 1000)
				return size.ToString() + "bytes";
			else if (size >= 1000 && size <= 1000000)
				return (size / 1000.0).ToString("0.0") + "kB";
			else
				return (size / 1000000.0).ToString("0.0") + "MB";
		}

		void PercentageDownloaded(object s, long percentage)
		{
			// Progress events come from the download task, so each update is posted to the UI
			// thread and the percentage is cast to int for the bar.
			RunOnUiThread(new Action(delegate
			{
				_progress.Progress = (int)percentage;
			}));
		}

		void DownloadFinished(object sender, EventArgs e)
		{
			var restFunc = new RestServiceFunctions();
			restFunc.LogInformation("SOFTWARE UPDATE - Download Finished");

			RunOnUiThread(new Action(delegate
			{
				_status.Text = "Download Finished";
			}));
		}
	}
}
