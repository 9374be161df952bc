/*
 * Tracks the device battery for the debug log. BatteryMonitor owns three dynamically registered
 * receivers: one for power connected and disconnected, one for battery-low and one for
 * battery-okay broadcasts. It also owns an alarm-driven receiver that writes the charge level on a
 * 30- or 60-minute timer. Register and Unregister switch the three receivers together using the
 * context given to the constructor, and Unregister also cancels the logging alarm. Battery
 * readings come from the sticky battery-changed broadcast, fetched by registering a null receiver.
 * The logging chain starts only when an interval setter schedules the first alarm, and each firing
 * schedules the next one.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using AlarmManager = Android.App.AlarmManager;

namespace SmartSCAN
{
    /// <summary>
    ///     Source from here:
    ///     http://developer.xamarin.com/recipes/android/os_device/battery/monitor_battery_level_and_charging_state/
    /// </summary>
    public class BatteryMonitor
    {
        /// <summary>
        /// Set only by the Context constructor and used by Register, Unregister and
        /// CurrentBatteryStatusString; it stays null with the parameterless constructor.
        /// </summary>
        private Context _ctx;
        private BatteryChargeMonitor _bcr;
        private BatteryLowMonitor _blm;
        private BatteryOkMonitor _bom;
        private BatteryChargeLogging _bcl;
        private bool _isRegistered;

        /// <summary>
        /// Leaves every field null, so Register and CurrentBatteryStatusString need the Context
        /// constructor; only the null-checking members (Dispose and the logging setters) do nothing
        /// harmful here.
        /// </summary>
        public BatteryMonitor()
        {
        }

        public BatteryMonitor(Context ctx)
        {
            _ctx = ctx;

            // Reads the charge status at construction so the first power event is compared against
            // the real status rather than Unknown.
            _bcr = new BatteryChargeMonitor(ctx);
            _blm = new BatteryLowMonitor();
            _bom = new BatteryOkMonitor();

            // Not registered by Register; it is reached only through the alarm PendingIntent that
            // SetAlarm schedules.
            _bcl = new BatteryChargeLogging();
        }

        /// <summary>
        /// Disposes the receivers and cancels the alarm but does not unregister them. Call
        /// Unregister first, because afterwards the fields are null and Unregister would
        /// dereference them while _isRegistered is still true.
        /// </summary>
        public void Dispose(Context ctx)
        {
            if (_bom != null)
            {
                _bom.Dispose();
                _bom = null;
            }
            if (_blm != null)
            {
                _blm.Dispose();
                _blm = null;
            }
            if (_bcr != null)
            {
                _bcr.Dispose();
                _bcr = null;
            }
            if (_bcl != null)
            {
                // The alarm is held by the system rather than by this object, so it has to be
                // cancelled explicitly or it keeps firing the logging broadcast.
                _bcl.CancelAlarm(ctx);
                _bcl.Dispose();
                _bcl = null;
            }
        }

        /// <summary>
        /// Switches the charge log to 30 minutes, replacing any alarm already pending; does nothing
        /// after Dispose has cleared _bcl.
        /// </summary>
        public void SetThirtyMinsLogging(Context ctx)
        {
            if (_bcl != null)
            {
                _bcl.SetThirtyMins(ctx);
            }
        }

        public void SetSixtyMinsLogging(Context ctx)
        {
            if (_bcl != null)
            {
                _bcl.SetSixtyMins(ctx);
            }
        }

        public string CurrentBatteryStatusString
        {
            get
            {
                var ifilter = new IntentFilter(Intent.ActionBatteryChanged);
                // Registering a null receiver for the sticky battery-changed action returns the
                // last broadcast intent without subscribing, so nothing needs unregistering.
                var batteryStatus = _ctx.RegisterReceiver(null, ifilter);
                var status = (BatteryStatus) batteryStatus.GetIntExtra("status", -1);
                var chargePlug = (BatteryPlugged) batteryStatus.GetIntExtra("plugged", -1);
                // Returns an empty string when the status is not Charging, Full, Discharging or
                // NotCharging.
                return BatteryChargeMonitor.BatteryStatusDescription(status, chargePlug, _ctx);
            }
        }

        /// <summary>
        /// The charge monitor registers itself twice, once for connected and once for disconnected.
        /// A single UnregisterReceiver call removes both registrations, because Android drops every
        /// filter registered for that receiver instance.
        /// </summary>
        public void Register()
        {
            _bcr.Register(_ctx);
            _blm.Register(_ctx);
            _bom.Register(_ctx);

            _isRegistered = true;
        }

        public void Unregister()
        {
            // _isRegistered is reset here, so a second Unregister call does not unregister the
            // same receivers again.
            if (_isRegistered)
            {
                _bcr.Unregister(_ctx);
                _blm.Unregister(_ctx);
                _bom.Unregister(_ctx);

                // Unregister also stops the charge-logging alarm, so logging has to be restarted
                // with an interval setter after the next Register.
                _bcl.CancelAlarm(_ctx);

                _isRegistered = false;
            }
        }

        /// <summary>
        /// Percentage is computed in float as level / scale * 100; for example, level 45 with scale
        /// 100 gives 45, and level 3 with scale 4 gives 75.
        /// </summary>
        public static float CurrentBatteryLevel(Context ctx)
        {
            var ifilter = new IntentFilter(Intent.ActionBatteryChanged);
            var batteryStatus = ctx.RegisterReceiver(null, ifilter);
            var level = batteryStatus.GetIntExtra("level", -1);
            var scale = batteryStatus.GetIntExtra("scale", -1);
            return (float) level / (float) scale * 100;
        }

        [BroadcastReceiver]
        private class BatteryOkMonitor : BroadcastReceiver
        {
            public BatteryOkMonitor()
            {
            }


            public void Register(Context ctx)
            {
                ctx.RegisterReceiver(this, new IntentFilter(Intent.ActionBatteryOkay));
            }

            public void Unregister(Context ctx)
            {
                ctx.UnregisterReceiver(this);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // Only writes a debug log line; nothing is shown to the user.
                var charge = CurrentBatteryLevel(Application.Context);
                DebugLogWriter.Instance.WriteLog(string.Format("BatteryOkMonitor BATTERY IS OK. Charge: {0}%", charge));
            }
        }

        [BroadcastReceiver]
        private class BatteryLowMonitor : BroadcastReceiver
        {
            public BatteryLowMonitor()
            {
            }


            public void Register(Context ctx)
            {
                ctx.RegisterReceiver(this, new IntentFilter(Intent.ActionBatteryLow));
            }

            public void Unregister(Context ctx)
            {
                ctx.UnregisterReceiver(this);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // Unlike the okay receiver, this also shows a long toast with the charge level.
                var charge = CurrentBatteryLevel(Application.Context);
                DebugLogWriter.Instance.WriteLog(string.Format("BatteryLowMonitor BATTERY IS LOW. Charge: {0}%",charge));
                var msg = string.Format("battery LOW. Charge: {0}% ", charge);
                Toast.MakeText(context, msg, ToastLength.Long).Show();
            }
        }

        [BroadcastReceiver]
        private class BatteryChargeMonitor : BroadcastReceiver
        {
            /// <summary>
            /// Last status seen; OnReceive logs only when a new reading differs from this value.
            /// </summary>
            private BatteryStatus _currentStatus = BatteryStatus.Unknown;

            public BatteryChargeMonitor()
            {
            }

            public BatteryChargeMonitor(Context ctx)
            {
                var ifilter = new IntentFilter(Intent.ActionBatteryChanged);
                var batteryStatus = ctx.RegisterReceiver(null, ifilter);
                _currentStatus = (BatteryStatus) batteryStatus.GetIntExtra("status", -1);
            }

            public void Register(Context ctx)
            {
                ctx.RegisterReceiver(this, new IntentFilter(Intent.ActionPowerConnected));
                ctx.RegisterReceiver(this, new IntentFilter(Intent.ActionPowerDisconnected));
            }

            public void Unregister(Context ctx)
            {
                ctx.UnregisterReceiver(this);
            }

            /// <summary>
            /// Runs for both power connected and disconnected, re-reading the sticky status.
            /// Example: stored Discharging, then a Charging reading on AC logs "Prev:Discharging -
            /// Now:Charging. ChargeType:Ac" and stores Charging. An Unknown or unchanged reading
            /// writes nothing. Exceptions are reported to App Center instead of leaving the
            /// receiver.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                try
                {
                    var ifilter = new IntentFilter(Intent.ActionBatteryChanged);
                    var batteryStatus = Application.Context.RegisterReceiver(null, ifilter);
                    var status = (BatteryStatus) batteryStatus.GetIntExtra("status", -1);
                    if (status != BatteryStatus.Unknown && status != _currentStatus)
                    {
                        var chargePlug = (BatteryPlugged) batteryStatus.GetIntExtra("plugged", -1);

                        var extraInfo = "";
                        if (status == BatteryStatus.Charging || status == BatteryStatus.Full)
                        {
                            extraInfo = string.Format(" ChargeType:{0}", chargePlug);
                        }
                        DebugLogWriter.Instance.WriteLog(string.Format("BatteryChargeMonitor PowerConnectedChanged. Prev:{0} - Now:{1}.{2}", _currentStatus, status, extraInfo));
                        _currentStatus = status;
                    }
                }
                catch (Exception ex)
                {
                    var dictionary = HelperFunctions.AppCenterBasics("BatteryMonitor.OnReceive");

                    Crashes.TrackError(ex, dictionary);
                }
                
            }

            /// <summary>
            /// Charging includes level and plug type, Full includes only the plug type, and
            /// Discharging or NotCharging include only the level. Example: Charging at 57% on USB
            /// gives "CHARGING. Charge: 57%. Type:Usb".
            /// </summary>
            public static string BatteryStatusDescription(BatteryStatus status, BatteryPlugged currentChargeType,
                Context context)
            {
                var description = "";

                if (status == BatteryStatus.Charging)
                {
                    description = string.Format("CHARGING. Charge: {0}%. Type:{1}", CurrentBatteryLevel(context), currentChargeType);
                }
                else if (status == BatteryStatus.Full)
                {
                    description = string.Format("FULL. Type:{0}", currentChargeType);
                }
                else if (status == BatteryStatus.Discharging || status == BatteryStatus.NotCharging)
                {
                    description = string.Format("DISCHARGING. Charge: {0}%", CurrentBatteryLevel(context));
                }
                return description;
            }
        }

        /// <summary>
        /// Logs the battery charge every 30 or 60 mins, so that when a device goes without charging for hours
        /// the log tells us whether the app was still active until it was charged again.
        /// Enterprise has an app to do this, but cheaper to just create this ourselves
        /// </summary>
        [BroadcastReceiverAttribute]
        public class BatteryChargeLogging :BroadcastReceiver
        {
            private TimeSpan _thirtyMinutes;
            private TimeSpan _sixtyMinutes;
            /// <summary>
            /// Interval used by SetAlarm; the constructor defaults it to sixty minutes.
            /// </summary>
            private TimeSpan _current;

            public void SetThirtyMins(Context ctx)
            {
                // Cancelling first removes an alarm pending with the old interval before one is
                // scheduled with the new interval.
                CancelAlarm(ctx);
                _current = _thirtyMinutes;
                SetAlarm(ctx);
            }
            public void SetSixtyMins(Context ctx)
            {
                CancelAlarm(ctx);
                _current = _sixtyMinutes;
                SetAlarm(ctx);
            }
            public BatteryChargeLogging()
            {
                _thirtyMinutes = new TimeSpan(0, 30, 0);
                _sixtyMinutes = new TimeSpan(0, 60, 0);
                _current = _sixtyMinutes;
            }

            /// <summary>
            /// Called when the alarm broadcast arrives. It logs the level, then calls SetAlarm
            /// again, so single alarms chain into a repeating log until CancelAlarm.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                try
                {
                    DebugLogWriter.Instance.WriteLog(string.Format("BatteryChargeLogging - Charge Level:{0}%", CurrentBatteryLevel(Application.Context)));
                    SetAlarm(context);
                }
                catch (Exception ex)
                {
                    var dictionary = HelperFunctions.AppCenterBasics("BatteryChargeLogging.OnReceive");
                    Crashes.TrackError(ex, dictionary);
                }
                
            }

            public void SetAlarm(Context ctx)
            {
                try
                {

                    // Uses the time-since-boot clock, which keeps counting in sleep, to match the
                    // ElapsedRealtimeWakeup type; for example, 30 minutes adds 1,800,000 ms to the
                    // current value.
                    long elapsedMilliSeconds = SystemClock.ElapsedRealtime() + (long)_current.TotalMilliseconds;

                    // Explicit intent to this receiver class with a fixed action and request code
                    // 0; CancelAlarm rebuilds the same three so its PendingIntent matches this
                    // alarm.
                    Intent baseActivityIntent = new Intent(ctx, this.Class);
                    baseActivityIntent.SetAction("BatteryChargeLogging");


                    //alarm manager - stil need intent to tell alarm manager what to do.
                    AlarmManager mgr = (AlarmManager)ctx.GetSystemService(Context.AlarmService);

                    PendingIntent alarmIntent =
                        PendingIntent.GetBroadcast(ctx, 0, baseActivityIntent, PendingIntentFlags.Immutable);


                    // From Android 6.0 (API 23), the exact allow-while-idle call lets the alarm
                    // fire during Doze; older versions use Set.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                        mgr.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, elapsedMilliSeconds, alarmIntent);
                    else
                        mgr.Set(AlarmType.ElapsedRealtimeWakeup, elapsedMilliSeconds, alarmIntent);
                }
                catch (Exception ex)
                {
                    var dictionary = HelperFunctions.AppCenterBasics("BatteryChargeLogging.SetAlarm");
                    Crashes.TrackError(ex, dictionary);
                }
            }

            public void CancelAlarm(Context ctx)
            {
                try
                {
                    // Intent matching compares action and component but not extras, so this
                    // reference intent identifies the alarm SetAlarm scheduled.
                    using (var refIntent = new Intent(ctx, this.Class).SetAction("BatteryChargeLogging"))
                    using (var pending = PendingIntent.GetBroadcast(ctx, 0, refIntent, PendingIntentFlags.Immutable))
                    using (AlarmManager manager = (AlarmManager)ctx.GetSystemService(Context.AlarmService))
                    {
                        manager.Cancel(pending);
                    }
                }
                catch (Exception ex)
                {
                    var dictionary = HelperFunctions.AppCenterBasics("BatteryChargeLogging.CancelAlarm");
                    Crashes.TrackError(ex, dictionary);
                }
            }
        }
    }
}
