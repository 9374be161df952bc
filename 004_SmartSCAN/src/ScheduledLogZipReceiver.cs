/*
 * Nightly maintenance receiver driven by a one-shot Android alarm. On each broadcast it refreshes
 * the debug log paths, zips earlier logs when needed and uploads zipped files. Then it purges
 * stale stock-take completions and arms the alarm again for five minutes past the next midnight.
 * SetAlarm and CancelAlarm build the same broadcast intent, so a cancel finds the alarm that
 * SetAlarm registered. Errors are sent to App Center crash tracking instead of being thrown.
 */
using Android.App;
using Android.Content;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;

namespace SmartSCAN
{
    [BroadcastReceiver]
    public class ScheduledLogZipReceiver : BroadcastReceiver
    {
        public ScheduledLogZipReceiver()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                var writer = DebugLogWriter.Instance;
                writer.WriteLog("ScheduledLogZipReceiver.OnReceive has been fired");
                // Locking the shared writer instance keeps the path refresh, zip and upload steps
                // from interleaving with any other code that locks the same writer.
                lock(writer)
                {
                    writer.UpdateFilePaths();
                    if (writer.CheckIfLogsNeedToBeZipped())
                    { 
                        writer.ZipPreviousLogs();
                    }
                    writer.UploadZippedFiles();
                }
                var db = Database.Instance;
                // Purging is skipped when the stock-take store has not been loaded yet, which
                // avoids dereferencing null.
                if (db.CompletedStockTakeLocations != null)
                {
                    writer.WriteLog("Purge Stock Completed Locations");
                    DataListFileStore.Instance.PurgeStockCompletedLocations(db);
                }
                // The alarm fires once, so it is re-armed on each receive to keep the run nightly.
                // If an earlier step throws, the catch below re-arms it instead.
                SetAlarm();
            }
            catch (System.Exception e)
            {
                var properties = HelperFunctions.AppCenterBasics("ScheduledLogZipReceiver.OnReceive");
                Crashes.TrackError(e, properties);
                SetAlarm();
            }
        }

        public void SetAlarm()
        {
            try
            {
                DebugLogWriter.Instance.WriteLog("ScheduledLogZipReceiver.SetAlarm");
                var context = SmartSCANApp.Instance;
                // Worked case: at 22:30 the relaunch time is 00:05 the next day, so the wait is 95
                // minutes, or 5,700,000 ms.
                DateTime relauchTime = DateTime.Now.Date.AddDays(1).AddMinutes(5);
                double totalMsToWait = relauchTime.Subtract(DateTime.Now).TotalMilliseconds;
                // The wait is added to time since boot because the alarm type below uses elapsed
                // realtime, which wall-clock changes do not affect.
                long startIn = Android.OS.SystemClock.ElapsedRealtime() + (long)totalMsToWait;
                var alarm = (AlarmManager)context.GetSystemService(Context.AlarmService);
                Intent sender = new Intent(context, this.Class);
                sender.SetAction("ScheduledLogZipReceiver");
                PendingIntent operation = PendingIntent.GetBroadcast(context, 0, sender, PendingIntentFlags.Immutable);
                // From API 23 the exact-while-idle call lets the alarm fire during Doze; older
                // versions use the plain set call.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                {
                    alarm.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, startIn, operation);
                }
                else
                {
                    alarm.Set(AlarmType.ElapsedRealtimeWakeup, startIn, operation);
                }
            }
            catch (System.Exception e)
            {
                var properties = HelperFunctions.AppCenterBasics("ScheduledLogZipReceiver.SetAlarm");
                Crashes.TrackError(e, properties);
            }
        }
        public void CancelAlarm()
        {
            try
            {
                DebugLogWriter.Instance.WriteLog("ScheduledLogZipReceiver.CancelAlarm");
                var context = SmartSCANApp.Instance;
                // Cancel matches a PendingIntent with the same action, data, type, class and
                // categories. This intent has the same "ScheduledLogZipReceiver" action as the one
                // built in SetAlarm.
                Intent sender = new Intent(context, this.Class);
                sender.SetAction("ScheduledLogZipReceiver");
                PendingIntent operation = PendingIntent.GetBroadcast(context, 0, sender, PendingIntentFlags.Immutable);
                var alarm = (AlarmManager)context.GetSystemService(Context.AlarmService);
                alarm.Cancel(operation);
            }
            catch (System.Exception e)
            {
                var properties = HelperFunctions.AppCenterBasics("ScheduledLogZipReceiver.CancelAlarm");
                Crashes.TrackError(e, properties);
            }
        }

    }
}
