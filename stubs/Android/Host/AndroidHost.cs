// Part of the Android stand-in: the host that plays the phone. It loads an app assembly, creates its [Application],
// starts its MainLauncher activity, takes one input command at a time, waits until the app is idle and renders the
// screen as text. It knows nothing of the app's own classes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public sealed class AndroidHost : IDisposable
    {
        static readonly string[] _shown = { "toast", "sound", "crash", "scan", "intent", "layout", "host" };
        readonly List<string> _log = new List<string>();
        readonly List<string> _recent = new List<string>();
        static readonly Dictionary<Assembly, List<(FieldInfo, object)>> _initial = new Dictionary<Assembly, List<(FieldInfo, object)>>();
        long _timersAtStart;
        int _busyThreadsAtStart;

        /// <summary>How long a command may take before the host stops waiting for the app to be idle.</summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);
        /// <summary>How long to wait for timers and worker threads the command started (delays before UI updates).</summary>
        public TimeSpan BackgroundGrace { get; set; } = TimeSpan.FromSeconds(1.5);

        public Assembly App { get; private set; }
        public Application Application => Droid.App;
        public Activity CurrentActivity => Droid.Ui.Call(() => Droid.Activities.Top);
        public IReadOnlyList<Activity> Activities => Droid.Ui.Call(() => Droid.Activities.Stack.ToList());
        public IReadOnlyList<Dialog> Dialogs => Droid.Ui.Call(() => Droid.Dialogs.ToList());
        public IReadOnlyList<string> Log { get { lock (_log) return _log.ToList(); } }
        public string DataFolder => Droid.DataFolder;

        public void Start(string appAssemblyPath, string dataFolder)
        {
            var path = Path.GetFullPath(appAssemblyPath);
            var name = AssemblyName.GetAssemblyName(path).Name;
            var dir = Path.GetDirectoryName(path);
            AssemblyLoadContext.Default.Resolving += (ctx, n) =>
            {
                var p = Path.Combine(dir, n.Name + ".dll");
                return File.Exists(p) ? ctx.LoadFromAssemblyPath(p) : null;
            };
            var app = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? AssemblyLoadContext.Default.LoadFromAssemblyPath(path);
            Start(app, dataFolder);
        }

        /// <summary>Creates the app's [Application] class (its OnCreate) and starts its MainLauncher activity.</summary>
        public void Start(Assembly app, string dataFolder)
        {
            Droid.Ui?.Stop();
            App = app;
            Droid.Reset(this, app, dataFolder);
            // Fields marked readonly keep whatever the earlier start left in them, apart from
            // singletons, which FreshStatics rebuilds. A new process on a device runs every static
            // initializer again.
            if (_initial.TryGetValue(app, out var initial)) FreshStatics(app, initial);
            else _initial[app] = Statics(app).Where(f => !f.IsInitOnly && !Singleton(f)).Select(f => (f, f.GetValue(null))).ToList();
            _ = HttpWatch.Instance;
            Begin();
            Droid.Ui.Call(() =>
            {
                var types = app.GetTypes();
                var appType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null) ?? typeof(Application);
                var ctor = appType.GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) });
                Droid.App = (Application)(ctor != null ? ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(appType));
                Droid.App.OnCreate();
                var launcher = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                    ?? throw new InvalidOperationException("the app has no MainLauncher activity");
                Droid.Activities.Start(new Intent(Droid.App, launcher).SetFlags(ActivityFlags.NewTask), null, -1);
                return 0;
            });
            WaitIdle();
        }

        /// <summary>Each start on a phone is a new process: a second start of the app here gives its statics back the values
        /// they had at its first start, and each singleton (a static of its own type with a parameterless constructor)
        /// is built again in place, so code holding it sees a new one.</summary>
        static void FreshStatics(Assembly app, List<(FieldInfo f, object value)> initial)
        {
            foreach (var (f, value) in initial) f.SetValue(null, value);
            foreach (var f in Statics(app).Where(Singleton))
            {
                var old = f.GetValue(null);
                if (old == null) continue;
                for (var t = f.FieldType; t.Assembly == app; t = t.BaseType)
                    foreach (var i in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)) i.SetValue(old, null);
                f.FieldType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes).Invoke(old, null);
            }
        }

        static bool Singleton(FieldInfo f) => f.FieldType == f.DeclaringType && f.FieldType.IsClass
            && f.FieldType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes) != null;

        static IEnumerable<FieldInfo> Statics(Assembly app) => app.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.Contains('<'))
            .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Static)).Where(f => !f.IsLiteral);

        /// <summary>Runs one input command, waits until the app is idle and returns the screen.</summary>
        public string Send(string command)
        {
            var line = command.Trim();
            int sp = line.IndexOf(' ');
            var verb = sp < 0 ? line : line.Substring(0, sp);
            var arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            Record("input", line);
            Begin();
            switch (verb)
            {
                case "type":
                {
                    var (id, text) = Split(arg);
                    Act(() => { var v = Find(id) as TextView ?? throw new InvalidOperationException($"{id} is not a text field"); return () => { v.RequestFocus(); v.Text = text; }; });
                    break;
                }
                case "enter":
                    Act(() =>
                    {
                        var v = Find(arg);
                        return () => { v.RequestFocus(); if (!v.Key(Keycode.Enter) && v is TextView t && t.HasEditorAction) t.RaiseEditorAction(t.ImeOptions); };
                    });
                    break;
                case "click":
                {
                    var (id, n) = Split(arg);
                    // A disabled view makes the command fail here, while on a device a tap on a
                    // disabled view is simply ignored.
                    Act(() => { var v = Find(id, n == "" ? 0 : int.Parse(n)); if (!v.Enabled) throw new InvalidOperationException($"{id} is disabled"); return v.Tap; });
                    break;
                }
                case "item":
                {
                    var (id, row) = Split(arg);
                    Act(() => Find(id) switch
                    {
                        AdapterView av => () => av.ClickRow(row),
                        Android.Support.V7.Widget.RecyclerView rv => rv.GetChildAt(int.Parse(row)) is View r ? r.Tap : throw new InvalidOperationException($"no row {row}"),
                        _ => throw new InvalidOperationException($"{id} is not a list"),
                    });
                    break;
                }
                case "hold":
                {
                    var (id, row) = Split(arg);
                    Act(() => Find(id) is AdapterView av ? () => av.HoldRow(row) : throw new InvalidOperationException($"{id} is not a list"));
                    break;
                }
                case "scan":
                    if (!Task.Run(() => Symbol.XamarinEMDK.Barcode.Scanner.Device.Deliver(arg)).GetAwaiter().GetResult())
                        Record("scan", $"{arg} not read: the scanner is not reading");
                    break;
                case "camera":
                    Droid.Camera.Input(arg);
                    break;
                case "dialog":
                    Act(() =>
                    {
                        var d = Droid.Dialogs.LastOrDefault() ?? throw new InvalidOperationException("no dialog is open");
                        var b = d.FindButton(arg);
                        if (b != null) return b.Tap;
                        return () => { if (!d.ClickItem(arg)) throw new InvalidOperationException($"the dialog has no button or item {arg}"); };
                    });
                    break;
                case "menu":
                    Act(() =>
                    {
                        var a = Droid.Activities.Top ?? throw new InvalidOperationException("no activity");
                        // The chosen item goes straight to the activity's OnOptionsItemSelected.
                        // On a device, an OnMenuItemClickListener set on the item is asked first
                        // and can keep the activity from seeing the click.
                        var item = a.OptionsMenu?.Items.FirstOrDefault(i => i.IsVisible && (Droid.Res.IdName(i.ItemId) == arg || i.TitleFormatted == arg))
                            ?? throw new InvalidOperationException($"no menu item {arg}");
                        return () => a.OnOptionsItemSelected(item);
                    });
                    break;
                case "tab":
                    Act(() =>
                    {
                        var shown = Shown().ToList();
                        var host = shown.OfType<TabHost>().FirstOrDefault(h => h.Tags.Contains(arg));
                        if (host != null) return () => host.SetCurrentTabByTag(arg);
                        var tl = shown.OfType<Android.Support.Design.Widget.TabLayout>().FirstOrDefault(t => t.Pager?.Titles.Contains(arg) == true)
                            ?? throw new InvalidOperationException($"no tab {arg}");
                        return () => tl.Pager.CurrentItem = tl.Pager.Titles.ToList().IndexOf(arg);
                    });
                    break;
                case "back":
                    Act(() =>
                    {
                        if (Droid.Camera.Waiting) return () => Droid.Camera.Cancel();
                        var d = Droid.Dialogs.LastOrDefault();
                        if (d != null) return () => { if (d.Cancelable) d.Cancel(); };
                        var a = Droid.Activities.Top ?? throw new InvalidOperationException("no activity");
                        return a.OnBackPressed;
                    });
                    break;
                case "broadcast":
                {
                    var parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0) throw new InvalidOperationException("broadcast needs an action");
                    var intent = new Intent(parts[0]);
                    foreach (var kv in parts.Skip(1).Select(p => p.Split('=', 2)))
                    {
                        var v = kv.Length > 1 ? kv[1] : "";
                        if (int.TryParse(v, out var i)) intent.PutExtra(kv[0], i);
                        else if (bool.TryParse(v, out var b)) intent.PutExtra(kv[0], b);
                        else intent.PutExtra(kv[0], v);
                    }
                    Droid.Broadcasts.Send(intent);
                    break;
                }
                case "alarm":
                {
                    var am = (AlarmManager)Droid.SystemService(Context.AlarmService, Droid.App);
                    List<(long at, PendingIntent op)> due;
                    // Every set alarm fires at once, whatever its trigger time, and is then
                    // removed. AlarmManager on a device delivers each alarm at its time and keeps
                    // a repeating alarm for its next time.
                    lock (am.Alarms) { due = am.Alarms.ToList(); am.Alarms.Clear(); }
                    foreach (var a in due) Droid.Broadcasts.Send(a.op.Intent);
                    if (due.Count == 0) Record("host", "no alarm is set");
                    break;
                }
                case "screen":
                    break;
                default:
                    throw new InvalidOperationException($"unknown command {verb}");
            }
            WaitIdle();
            return Screen();
        }

        /// <summary>Runs an action of a test on the UI thread (e.g. start an activity with its intent), then waits until the app is idle.</summary>
        public void Run(Action action) { Begin(); Droid.Ui.Call(() => { action(); return 0; }); WaitIdle(); }
        public T Run<T>(Func<T> func) { Begin(); var r = Droid.Ui.Call(func); WaitIdle(); return r; }

        /// <summary>Waits until the UI queue is empty, no HTTP request is in flight and no awaited UI work is pending.</summary>
        public bool WaitIdle()
        {
            var sw = Stopwatch.StartNew();
            int stable = 0;
            while (sw.Elapsed < Timeout)
            {
                bool background = sw.Elapsed < BackgroundGrace && (Timer.ActiveCount > _timersAtStart || BusyThreads() > _busyThreadsAtStart || ThreadPool.PendingWorkItemCount > 0
                    || AppTimerDueWithin(BackgroundGrace - sw.Elapsed));
                bool busy = !Droid.Ui.Quiet || HttpWatch.Instance.Busy || (!Droid.Camera.Waiting && Droid.Ui.AsyncOps > 0) || background;
                if (busy) stable = 0;
                else if (++stable >= 5)
                {
                    Droid.Ui.Call(() => { Layout(); return 0; });
                    if (Droid.Ui.Quiet) return true;
                    stable = 0;
                }
                Thread.Sleep(10);
            }
            Record("host", $"the app was not idle after {Timeout.TotalSeconds:0} s");
            return false;
        }

        /// <summary>The screen as text: the activity, its visible views, the menu, dialogs, and toasts and sounds since the last screen.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            Droid.Ui.Call(() =>
            {
                Layout();
                var top = Droid.Activities.Top;
                if (top == null) sb.AppendLine("(no activity)");
                else
                {
                    sb.AppendLine(top.GetType().Name);
                    Render(top.Window.Decor, sb);
                    var items = top.OptionsMenu?.Items.Where(i => i.IsVisible).ToList();
                    if (items?.Count > 0) sb.AppendLine("menu: " + string.Join(", ", items.Select(i => $"{Droid.Res.IdName(i.ItemId)} \"{i.TitleFormatted}\"")));
                }
                if (Droid.Camera.Waiting) sb.AppendLine("camera: scanning");
                foreach (var d in Droid.Dialogs) foreach (var l in d.Describe()) sb.AppendLine(l);
                return 0;
            });
            lock (_log) { foreach (var r in _recent) sb.AppendLine(r); _recent.Clear(); }
            return sb.ToString();
        }

        public void Dispose() { Droid.Ui?.Stop(); if (Droid.Host == this) Droid.Host = null; }

        internal void Record(string kind, string text)
        {
            var line = $"{kind}: {text}";
            lock (_log)
            {
                _log.Add(line);
                if (_shown.Contains(kind)) _recent.Add(kind == "crash" ? line.Split('\n')[0].TrimEnd() : line);
            }
        }

        void Begin()
        {
            _timersAtStart = Timer.ActiveCount;
            _busyThreadsAtStart = BusyThreads();
        }

        // The runtime's timer queues, read by reflection: a one-shot timer of the app's about to fire (its Task.Delay
        // before a UI update) keeps the app busy, whatever timers of earlier starts or of the runtime do meanwhile.
        static readonly Type _queueType = typeof(Timer).Assembly.GetType("System.Threading.TimerQueue");
        static readonly BindingFlags _all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        bool AppTimerDueWithin(TimeSpan span)
        {
            try
            {
                long until = Environment.TickCount64 + (long)span.TotalMilliseconds;
                foreach (var queue in (Array)_queueType.GetProperty("Instances", _all).GetValue(null))
                    foreach (var list in new[] { "_shortTimers", "_longTimers" })
                        for (var t = _queueType.GetField(list, _all).GetValue(queue); t != null; t = t.GetType().GetField("_next", _all).GetValue(t))
                        {
                            object Field(string name) => t.GetType().GetField(name, _all).GetValue(t);
                            uint due = (uint)Field("_dueTime"), period = (uint)Field("_period");
                            if (due == uint.MaxValue || period is not (0 or uint.MaxValue) || (long)Field("_startTicks") + due > until) continue;
                            var owner = Field("_state") is Task delay ? typeof(Task).GetField("m_continuationObject", _all).GetValue(delay) : ((Delegate)Field("_timerCallback")).Target;
                            owner = owner?.GetType().GetField("StateMachine", _all)?.GetValue(owner) ?? owner;
                            if (owner?.GetType().Assembly == App) return true;
                        }
                return false;
            }
            catch (Exception) { return false; }
        }

        static int BusyThreads()
        {
            ThreadPool.GetMaxThreads(out var max, out _);
            ThreadPool.GetAvailableThreads(out var available, out _);
            return max - available;
        }

        static (string first, string rest) Split(string arg)
        {
            int sp = arg.IndexOf(' ');
            return sp < 0 ? (arg, "") : (arg.Substring(0, sp), arg.Substring(sp + 1));
        }

        /// <summary>Finds the command's target on the UI thread (a bad target throws to the caller), then runs the app's
        /// handlers there; what they throw is the app crashing, recorded in the log.</summary>
        void Act(Func<Action> resolve)
        {
            var action = Droid.Ui.Call(() => { Layout(); return resolve(); });
            Droid.Ui.Post(() => action());
        }

        static IEnumerable<View> Shown()
        {
            var top = Droid.Activities.Top;
            return top == null ? Enumerable.Empty<View>() : top.Window.Decor.Descendants().Where(v => v.Shown);
        }

        static View Find(string idName, int index = 0)
        {
            int id = idName.StartsWith("android:") ? ResourceTable.FrameworkId(idName.Substring(8))
                : Droid.Res.Id("Id", idName) ?? throw new InvalidOperationException($"no id {idName} in the app's Resource.Id");
            var matches = Shown().Where(v => v.Id == id).ToList();
            if (matches.Count <= index) throw new InvalidOperationException($"no visible view {idName}" + (index > 0 ? $" #{index}" : ""));
            return matches[index];
        }

        /// <summary>A layout pass: lists take their rows from their adapters, the first field gets the focus, GlobalLayout fires.</summary>
        static void Layout()
        {
            var top = Droid.Activities.Top;
            if (top == null) return;
            var roots = new List<View> { top.Window.Decor };
            roots.AddRange(Droid.Dialogs.Select(d => d.Window.Decor));
            foreach (var r in roots) r.LayoutTree();
            if (top.NeedsFocus)
            {
                top.NeedsFocus = false;
                var all = top.Window.Decor.Descendants().Where(v => v.Shown && v.Enabled).ToList();
                var first = all.FirstOrDefault(v => v.WantsFocus) ?? all.FirstOrDefault(v => v is EditText);
                if (!all.Any(v => v.IsFocused)) first?.RequestFocus();
            }
            foreach (var r in roots) r.DispatchLayout();
        }

        static void Render(View v, StringBuilder sb)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            if (line != null) sb.Append("  ").AppendLine(line);
            switch (v)
            {
                case AdapterView av:
                    foreach (var (label, row) in av.Rows()) if (row.Visibility == ViewStates.Visible) sb.Append("    [").Append(label).Append("] ").AppendLine(RowText(row));
                    return;
                case Android.Support.V7.Widget.RecyclerView rv:
                    for (int i = 0; i < rv.ChildCount; i++) sb.Append("    [").Append(i).Append("] ").AppendLine(RowText(rv.GetChildAt(i)));
                    return;
                case TabHost th:
                    foreach (var c in th.Descendants().OfType<FrameLayout>().Where(f => f.Id == Android.Resource.Id.Tabcontent).Take(1)) foreach (var k in c.Kids) Render(k, sb);
                    return;
            }
            if (v is ViewGroup g) foreach (var c in g.Kids.ToList()) Render(c, sb);
        }

        static string Describe(View v)
        {
            var name = Droid.Res.IdName(v.Id);
            var parts = new List<string> { name ?? "-", v.GetType().Name };
            switch (v)
            {
                case TabHost th: parts.Add("tabs: " + string.Join(" ", th.Tags.Select(t => t == th.CurrentTabTag ? $"[{t}]" : t))); break;
                case Android.Support.Design.Widget.TabLayout tl when tl.Pager != null:
                    parts.Add("tabs: " + string.Join(" ", tl.Pager.Titles.Select((t, i) => i == tl.Pager.CurrentItem ? $"[{t}]" : t))); break;
                case CompoundButton cb: parts.Add(cb.Checked ? "[x]" : "[ ]"); if (cb.Text != "") parts.Add(Quote(cb.Text)); break;
                case TextView t:
                    if (t.Text != "" || v is EditText) parts.Add(Quote(t.Text));
                    if (!string.IsNullOrEmpty(t.Hint)) parts.Add("hint " + Quote(t.Hint));
                    break;
                case ProgressBar p: parts.Add($"{p.Progress}/{p.Max}"); break;
            }
            if ((name == null && parts.Count == 2) || v.Id == Android.Resource.Id.Content) return null;
            if (!v.Enabled) parts.Add("(disabled)");
            if (v.IsFocused) parts.Add("(focused)");
            return string.Join(" ", parts);
        }

        internal static string RowText(View row)
        {
            var parts = new List<string>();
            foreach (var v in row.Descendants().Where(v => Visible(v, row)))
            {
                var name = Droid.Res.IdName(v.Id);
                var prefix = name != null ? name + "=" : "";
                if (v is CompoundButton cb) parts.Add(prefix + (cb.Checked ? "[x]" : "[ ]") + (cb.Text != "" ? " " + Quote(cb.Text) : ""));
                else if (v is TextView t && (t.Text != "" || v is EditText)) parts.Add(prefix + Quote(t.Text));
            }
            return string.Join(" ", parts);
        }

        static bool Visible(View v, View root)
        {
            for (var x = v; x != null; x = x.ParentGroup) { if (x.Visibility != ViewStates.Visible) return false; if (x == root) return true; }
            return true;
        }

        static string Quote(string s) => "\"" + s.Replace("\n", "\\n") + "\"";
    }
}
