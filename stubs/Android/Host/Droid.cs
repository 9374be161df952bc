// Part of the Android stand-in: the device's shared state (UI thread, services, preferences, receivers, activity stack, camera).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Host
{
    internal static class Droid
    {
        internal static AndroidHost Host;
        internal static UiLoop Ui;
        internal static Application App;
        internal static ResourceTable Res;
        internal static PackageData Package;
        internal static DeviceIdentity Device;
        internal static ActivityStack Activities;
        internal static Broadcasts Broadcasts;
        internal static CameraInput Camera;
        internal static List<Dialog> Dialogs;
        internal static Dictionary<string, SharedPreferences> Prefs;
        internal static Dictionary<string, Java.Lang.Object> Services;
        internal static string DataFolder;

        internal static void Reset(AndroidHost host, Assembly app, string dataFolder)
        {
            Host = host;
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            var dir = Path.GetDirectoryName(app.Location);
            Res = new ResourceTable(app, Path.Combine(dir, "Resources"));
            Package = new PackageData(app, dir);
            Device = DeviceIdentity.Load(Path.Combine(DataFolder, "device.json"));
            Activities = new ActivityStack();
            Broadcasts = new Broadcasts();
            Camera = new CameraInput();
            Dialogs = new List<Dialog>();
            Prefs = new Dictionary<string, SharedPreferences>();
            Services = new Dictionary<string, Java.Lang.Object>();
            Ui = new UiLoop();
            Symbol.XamarinEMDK.Barcode.Scanner.Device.Reset();
        }

        internal static void Note(string kind, string text) => Host?.Record(kind, text);

        internal static string Folder(params string[] parts)
        {
            var p = Path.Combine(new[] { DataFolder }.Concat(parts).ToArray());
            Directory.CreateDirectory(p);
            return p;
        }

        internal static Java.Lang.Object SystemService(string name, Context context)
        {
            if (name == Context.LayoutInflaterService) return new Views.LayoutInflater(context);
            lock (Services)
            {
                if (Services.TryGetValue(name, out var s)) return s;
                // Names other than these five, and the layout inflater above, give null here. A
                // device returns a manager for its other service names as well, such as the Wi-Fi
                // and clipboard services.
                s = name switch
                {
                    Context.AlarmService => new AlarmManager(),
                    Context.ConnectivityService => new Net.ConnectivityManager(),
                    Context.InputMethodService => new Views.InputMethods.InputMethodManager(),
                    Context.AudioService => new Media.AudioManager(),
                    Context.TelephonyService => new Telephony.TelephonyManager(),
                    _ => null,
                };
                if (s != null) Services[name] = s;
                return s;
            }
        }

        /// <summary>The Java name Xamarin gives a managed class: a crc64 package of its namespace, then the class name.</summary>
        internal static string JavaName(Type t)
        {
            ulong h = 14695981039346656037UL;
            foreach (var c in t.Namespace ?? "") { h ^= c; h *= 1099511628211UL; }
            return $"crc64{h:x16}.{t.Name}";
        }
    }

    /// <summary>The UI thread: one thread running posted work in order, with its SynchronizationContext.</summary>
    internal sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback cb, object state)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread _thread;
        int _pending, _asyncOps;

        internal UiLoop()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (cb, state) in _queue.GetConsumingEnumerable())
            {
                // An exception from posted work is recorded as a crash and the loop goes on to the
                // next item. On a device, an uncaught exception on the main thread ends the app's
                // process.
                try { cb(state); }
                catch (Exception e) { Droid.Note("crash", e.ToString()); }
                finally { Interlocked.Decrement(ref _pending); }
            }
        }

        internal bool IsUiThread => Thread.CurrentThread == _thread;
        internal bool Quiet => Volatile.Read(ref _pending) == 0;
        internal int AsyncOps => Volatile.Read(ref _asyncOps);

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref _pending);
            try { _queue.Add((d, state)); } catch (InvalidOperationException) { Interlocked.Decrement(ref _pending); }
        }
        public override void Send(SendOrPostCallback d, object state) => Call(() => { d(state); return 0; });
        public override void OperationStarted() => Interlocked.Increment(ref _asyncOps);
        public override void OperationCompleted() => Interlocked.Decrement(ref _asyncOps);
        public override SynchronizationContext CreateCopy() => this;

        internal void Post(Action a) => Post(_ => a(), null);
        internal void Run(Action a) { if (IsUiThread) a(); else Post(a); }

        /// <summary>Runs f on the UI thread and waits for it; its exception comes back to the caller.</summary>
        internal T Call<T>(Func<T> f)
        {
            if (IsUiThread) return f();
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Post(_ => { try { result = f(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, null);
            if (!done.Wait(Droid.Host?.Timeout ?? System.Threading.Timeout.InfiniteTimeSpan)) throw new TimeoutException("the UI thread is not responding");
            error?.Throw();
            return result;
        }

        internal void Stop() => _queue.CompleteAdding();
    }

    /// <summary>Counts the HTTP requests in flight, from System.Net.Http's diagnostic events and its telemetry.</summary>
    internal sealed class HttpWatch : EventListener, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        internal static readonly HttpWatch Instance = new HttpWatch();
        int _diag, _telemetry;
        IDisposable _all;
        HttpWatch() { _all = DiagnosticListener.AllListeners.Subscribe(this); }
        internal bool Busy => Volatile.Read(ref _diag) > 0 || Volatile.Read(ref _telemetry) > 0;

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http") EnableEvents(source, EventLevel.Informational);
        }
        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventSource.Name != "System.Net.Http") return;
            if (e.EventName == "RequestStart") Interlocked.Increment(ref _telemetry);
            else if (e.EventName == "RequestStop" && Interlocked.Decrement(ref _telemetry) < 0) Interlocked.Exchange(ref _telemetry, 0);
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, (name, a, b) => name != "System.Net.Http.Request" && name != "System.Net.Http.Response");
        }
        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _diag);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop" && Interlocked.Decrement(ref _diag) < 0) Interlocked.Exchange(ref _diag, 0);
        }
        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }

    /// <summary>The camera scanner's input: a scan waits for the host's next "camera" line.</summary>
    internal sealed class CameraInput
    {
        readonly Queue<string> _inputs = new Queue<string>();
        TaskCompletionSource<string> _waiting;
        internal bool Waiting { get { lock (_inputs) return _waiting != null; } }
        internal Task<string> Next()
        {
            lock (_inputs)
            {
                if (_inputs.Count > 0) return Task.FromResult(_inputs.Dequeue());
                _waiting = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
                return _waiting.Task;
            }
        }
        internal void Input(string text)
        {
            TaskCompletionSource<string> w;
            lock (_inputs) { w = _waiting; _waiting = null; if (w == null) _inputs.Enqueue(text); }
            w?.SetResult(text);
        }
        internal bool Cancel()
        {
            TaskCompletionSource<string> w;
            lock (_inputs) { w = _waiting; _waiting = null; }
            w?.SetResult(null);
            return w != null;
        }
    }

    /// <summary>The device's own identity, made once and kept in the data folder.</summary>
    internal sealed class DeviceIdentity
    {
        public string AndroidId { get; set; }
        public string MacAddress { get; set; }
        internal byte[] Mac => MacAddress.Split(':').Select(h => Convert.ToByte(h, 16)).ToArray();
        internal static DeviceIdentity Load(string file)
        {
            if (File.Exists(file)) return JsonSerializer.Deserialize<DeviceIdentity>(File.ReadAllText(file));
            var mac = RandomNumberGenerator.GetBytes(6);
            mac[0] = (byte)((mac[0] & 0xFE) | 0x02);
            var d = new DeviceIdentity { AndroidId = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant(), MacAddress = string.Join(":", mac.Select(b => b.ToString("X2"))) };
            File.WriteAllText(file, JsonSerializer.Serialize(d));
            return d;
        }
    }

    /// <summary>The package: name and version from the app's AndroidManifest.xml.</summary>
    internal sealed class PackageData
    {
        internal readonly string Name, VersionName;
        internal readonly int VersionCode;
        internal readonly long LastUpdateTime;
        internal PackageData(Assembly app, string dir)
        {
            XNamespace a = "http://schemas.android.com/apk/res/android";
            var file = new[] { Path.Combine(dir, "AndroidManifest.xml"), Path.Combine(dir, "Properties", "AndroidManifest.xml") }.FirstOrDefault(File.Exists);
            var m = file != null ? XDocument.Load(file).Root : null;
            Name = (string)m?.Attribute("package") ?? app.GetName().Name.ToLowerInvariant();
            VersionName = (string)m?.Attribute(a + "versionName") ?? app.GetName().Version?.ToString();
            VersionCode = int.TryParse((string)m?.Attribute(a + "versionCode"), out var c) ? c : 1;
            // The update time is the app assembly's last write time. A device reports when the
            // package was last installed or updated.
            LastUpdateTime = new DateTimeOffset(File.GetLastWriteTimeUtc(app.Location)).ToUnixTimeMilliseconds();
        }
    }

    /// <summary>Shared preferences kept in a JSON file under the data folder.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly string _file;
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal static SharedPreferences Get(string name)
        {
            lock (Droid.Prefs)
            {
                if (!Droid.Prefs.TryGetValue(name, out var p)) Droid.Prefs[name] = p = new SharedPreferences(Path.Combine(Droid.Folder("shared_prefs"), name + ".json"));
                return p;
            }
        }

        SharedPreferences(string file)
        {
            _file = file;
            if (!File.Exists(file)) return;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                _values[p.Name] = p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.True => true,
                    JsonValueKind.False => false,
                    JsonValueKind.Number => p.Value.TryGetInt32(out var i) ? i : (object)p.Value.GetInt64(),
                    _ => null,
                };
        }

        object Value(string key) { lock (_values) return _values.TryGetValue(key, out var v) ? v : null; }
        /// <summary>
        /// A value stored under another type gives the default here, while Android's getters throw
        /// a ClassCastException. A number too big for an int is loaded as a long, so GetInt returns
        /// the default for it.
        /// </summary>
        public string GetString(string key, string defValue) => Value(key) is string s ? s : defValue;
        public bool GetBoolean(string key, bool defValue) => Value(key) is bool b ? b : defValue;
        public int GetInt(string key, int defValue) => Value(key) is int i ? i : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Save(Dictionary<string, object> changes)
        {
            lock (_values)
            {
                foreach (var c in changes) _values[c.Key] = c.Value;
                File.WriteAllText(_file, JsonSerializer.Serialize(_values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _prefs;
            readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            internal Editor(SharedPreferences prefs) { _prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            /// <summary>
            /// Commit always reports true here and a failed write throws from File.WriteAllText,
            /// while Android's commit returns false when the write fails.
            /// </summary>
            public bool Commit() { _prefs.Save(_changes); return true; }
        }
    }

    /// <summary>Receivers registered with a filter, sticky broadcasts (the battery, connectivity), and delivery of broadcasts on the UI thread.</summary>
    internal sealed class Broadcasts
    {
        readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _registered = new List<(BroadcastReceiver, IntentFilter)>();
        readonly Dictionary<string, Intent> _sticky = new Dictionary<string, Intent>();

        internal Broadcasts()
        {
            // The battery starts full, discharging and unplugged, the same on every start. A
            // device reports its real charge level and power source.
            _sticky[Intent.ActionBatteryChanged] = new Intent(Intent.ActionBatteryChanged)
                .PutExtra("level", 100).PutExtra("scale", 100).PutExtra("status", (int)OS.BatteryStatus.Discharging).PutExtra("plugged", 0);
        }

        internal Intent Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            Intent sticky;
            lock (_registered)
            {
                sticky = filter.Actions.Select(a => _sticky.TryGetValue(a, out var i) ? i : null).FirstOrDefault(i => i != null);
                if (receiver != null) _registered.Add((receiver, filter));
            }
            if (receiver != null && sticky != null) { var s = sticky.Deliver(); Droid.Ui.Post(() => receiver.OnReceive(Droid.App, s)); }
            return sticky?.Deliver();
        }

        internal void Unregister(BroadcastReceiver receiver) { lock (_registered) _registered.RemoveAll(r => r.receiver == receiver); }
        internal Intent Sticky(string action) { lock (_registered) return _sticky.TryGetValue(action, out var i) ? i : null; }

        /// <summary>
        /// Registered receivers are matched on the action alone, while Android's IntentFilter
        /// matching also checks the intent's categories, data and type.
        /// </summary>
        internal int Send(Intent intent)
        {
            var receivers = new List<BroadcastReceiver>();
            lock (_registered)
            {
                if (intent.Action == Intent.ActionBatteryChanged || intent.Action == Net.ConnectivityManager.ConnectivityAction) _sticky[intent.Action] = intent;
                if (intent.Component != null)
                {
                    if (typeof(BroadcastReceiver).IsAssignableFrom(intent.Component))
                        receivers.Add((BroadcastReceiver)Activator.CreateInstance(intent.Component, true));
                }
                else receivers.AddRange(_registered.Where(r => r.filter.Actions.Contains(intent.Action)).Select(r => r.receiver));
            }
            foreach (var r in receivers) { var i = intent.Deliver(); Droid.Ui.Post(() => r.OnReceive(Droid.App, i)); }
            return receivers.Count;
        }
    }

    /// <summary>The activity stack: starting, finishing and resuming activities with their lifecycle calls in order.</summary>
    internal sealed class ActivityStack
    {
        internal readonly List<Activity> Stack = new List<Activity>();
        internal Activity Top => Stack.LastOrDefault();

        internal void Start(Intent intent, Activity from, int requestCode)
        {
            var delivered = intent.Deliver();
            if (from?.Parent != null) from = from.Parent;
            Droid.Ui.Post(() => StartNow(delivered, from, requestCode));
        }

        internal Activity Create(Intent intent)
        {
            var a = (Activity)Activator.CreateInstance(intent.Component);
            a.Intent = intent;
            return a;
        }

        void StartNow(Intent intent, Activity from, int requestCode)
        {
            // An intent with no activity class is only noted, and a caller waiting for a result
            // gets Canceled. On a device, startActivity opens a matching activity of any app, or
            // throws ActivityNotFoundException when none matches.
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                Droid.Note("intent", $"{intent.Action} {intent.Data} {intent.Type}".Trim());
                if (from != null && requestCode >= 0) from.DeliverResult(requestCode, Result.Canceled, null);
                return;
            }
            // This method changes the stack only for NewTask with ClearTask, for ClearTop, and for
            // NoHistory on the previous activity. Launch modes and flags such as SingleTop or
            // ReorderToFront, which reuse or reorder activities on a device, have no effect here.
            var flags = intent.Flags;
            var clear = new List<Activity>();
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask)) clear.AddRange(Stack);
            else if (flags.HasFlag(ActivityFlags.ClearTop))
            {
                int i = Stack.FindLastIndex(a => a.GetType() == intent.Component);
                if (i >= 0) clear.AddRange(Stack.Skip(i));
            }
            var prev = Top;
            if (prev != null && prev.State == Activity.Life.Resumed) prev.PerformPause();
            var act = Create(intent);
            if (requestCode >= 0 && from != null) { act.ResultTo = from; act.RequestCode = requestCode; }
            Stack.Add(act);
            Droid.Note("activity", "start " + act.GetType().Name);
            act.PerformCreate(null);
            if (!act.Finishing) { act.PerformStart(); act.PerformResume(); }
            if (prev != null && !clear.Contains(prev) && Stack.Contains(prev) && !prev.Finishing)
            {
                var attr = prev.GetType().GetCustomAttribute<ActivityAttribute>();
                if (attr?.NoHistory == true || prev.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true) { prev.Finishing = true; Destroy(prev); }
                else prev.PerformStop();
            }
            foreach (var a in clear) { a.Finishing = true; Destroy(a); }
        }

        internal void Finish(Activity a) => Droid.Ui.Post(() => FinishNow(a));

        void FinishNow(Activity a)
        {
            if (!Stack.Contains(a)) return;
            bool top = a == Top;
            if (a.State == Activity.Life.Resumed) a.PerformPause();
            Stack.Remove(a);
            if (a.ResultTo != null && a.ResultTo.State != Activity.Life.Destroyed)
                a.ResultTo.DeliverResult(a.RequestCode, a.ResultCode, a.ResultData?.Deliver());
            var next = Top;
            if (top && next != null && next.State != Activity.Life.Resumed)
            {
                if (next.State == Activity.Life.Stopped) next.PerformStart();
                next.PerformResume();
            }
            Destroy(a);
            if (Stack.Count == 0) Droid.Note("activity", "none left: the app has closed");
        }

        void Destroy(Activity a)
        {
            Stack.Remove(a);
            if (a.State == Activity.Life.Resumed) a.PerformPause();
            if (a.State == Activity.Life.Started || a.State == Activity.Life.Paused) a.PerformStop();
            if (a.State != Activity.Life.Destroyed) a.PerformDestroy();
            Droid.Note("activity", "finish " + a.GetType().Name);
        }
    }
}
