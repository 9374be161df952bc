/*
 * Logs the employee out once a set number of hours has passed and returns the app to the login
 * screen. SetIdleLogoutTime must run first: it builds the alarm manager, an intent aimed at this
 * receiver class and its pending intent, and stores the hour count. ResetAlarm then cancels any
 * pending alarm and schedules a new one that many hours ahead on the elapsed-realtime clock. When
 * the alarm fires, Android delivers the broadcast to OnReceive, which logs out through the REST
 * service, clears the stored login response and starts the login activity in a fresh task. Dispose
 * cancels the alarm and releases the native handles.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
    /// <summary>
    /// The attribute registers this class as a receiver, so the explicit alarm intent built in
    /// SetIdleLogoutTime can reach it.
    /// </summary>
    [BroadcastReceiver]
    public class IdleLogoutMonitor : BroadcastReceiver
    {
        private AlarmManager _am;
        private Intent _i;
        private PendingIntent _pi;

        /// <summary>
        /// Callers configure, reset and cancel the alarm through this shared instance, so the alarm
        /// manager, intents and time span it holds are the scheduling state.
        /// </summary>
        private static readonly IdleLogoutMonitor _instance = new IdleLogoutMonitor();

        public static IdleLogoutMonitor Instance { get { return _instance; } }

        /// <summary>
        /// Zero means no timeout has been configured, and SetAlarm and ResetAlarm return early
        /// while the span is zero or negative.
        /// </summary>
        TimeSpan _timeSpan = TimeSpan.Zero;

        public void Dispose()
        {
            if (_am != null)
            {
                // The alarm is cancelled before the manager is disposed, because CancelAlarm still
                // needs both _am and _pi.
                CancelAlarm();
                _am.Dispose();
                _am = null;
            }

            if (_pi != null)
            {
                _pi.Dispose();
                _pi = null;
            }

            if (_i != null)
            {
                _i.Dispose();
                _i = null;
            }
        }

        public override async void OnReceive(Context context, Intent intent)
        {
            try
            {
                await RestServiceFunctions.LogoutEmployeeAsync(true);
                Database.Instance.LoginResponse = null;

                // Go back to first activity

                var activity = SmartSCANApp.Instance;

                var newIntent = new Intent(activity, typeof(EmployeeLoginActivity));

                // NewTask is required when starting an activity from the application context, and
                // ClearTask removes the existing activities, so Back cannot return to screens from
                // the logged-out session.
                newIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

                activity.StartActivity(newIntent);
            }
            catch (Exception ex)
            {
                const string FUNCTION = "IdleLogoutMonitor.OnReceive";

                var dictionary = HelperFunctions.AppCenterBasics(FUNCTION);
                
                // The failure is reported to App Center and also sent to the REST error log under
                // the same function name.
                Crashes.TrackError(ex, dictionary);
                
                var restServiceFunctions = new RestServiceFunctions();
                restServiceFunctions.LogError(ex, FUNCTION);
            }
        }

        /// <summary>
        /// This only prepares the alarm and does not schedule it; ResetAlarm starts the countdown.
        /// For example, hours = 8 stores an eight-hour span.
        /// </summary>
        public void SetIdleLogoutTime(int hours)
        {
            var activity = SmartSCANApp.Instance;

            _am = (AlarmManager)activity.GetSystemService(Context.AlarmService);

            // this.Class is the Java class of this receiver, so the broadcast is explicit and
            // arrives here.
            _i = new Intent(activity, this.Class);
            
            // The request code and intent are the same on every call, so the PendingIntent passed
            // to Cancel matches the one passed to Set.
            _pi = PendingIntent.GetBroadcast(activity, 0, _i, PendingIntentFlags.Immutable);

            _timeSpan = new TimeSpan(hours, 0, 0);
        }

        private void SetAlarm()
        {
            try
            {
                if (_timeSpan.TotalMilliseconds <= 0)
                {
                    return;
                }

                // The trigger time is milliseconds since boot plus the span, so wall-clock changes
                // do not move it. For 8 hours, 28,800,000 ms is added.
                var triggerTime = SystemClock.ElapsedRealtime() + (long)_timeSpan.TotalMilliseconds;

                // From API 23, Doze can defer ordinary alarms, and SetExactAndAllowWhileIdle still
                // fires while the device is idle. Older versions use Set.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    _am.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, triggerTime, _pi);
                }
                else
                {
                    _am.Set(AlarmType.ElapsedRealtimeWakeup, triggerTime, _pi);
                }
            }
            catch (Exception ex)
            {
                var restServiceFunctions = new RestServiceFunctions();
                restServiceFunctions.LogError(ex, "IdleLogoutMonitor.SetAlarm");
                DebugLogWriter.Instance.WriteExceptionLog("IdleLogoutMonitor.SetAlarm", ex);
            }
        }

        public void CancelAlarm()
        {
            try
            {
                // _am is null before SetIdleLogoutTime and after Dispose, and in those cases there
                // is nothing to cancel.
                if (_am != null)
                {
                    _am.Cancel(_pi);
                }
            }
            catch (Exception ex)
            {
                var restServiceFunctions = new RestServiceFunctions();
                restServiceFunctions.LogError(ex, "IdleLogoutMonitor.CancelAlarm");
                DebugLogWriter.Instance.WriteExceptionLog("IdleLogoutMonitor.CancelAlarm", ex);
            }
        }

        public void ResetAlarm()
        {
            if (_timeSpan.TotalMilliseconds <= 0)
            {
                return;
            }

            DebugLogWriter.Instance.WriteLog("IdleLogoutMonitor.ResetAlarm");

            // Cancelling first leaves only one pending alarm, and the full countdown restarts from
            // now.
            CancelAlarm();
            SetAlarm();
        }
    }
}
