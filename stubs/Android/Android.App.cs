// Stand-in for Mono.Android's Android.App namespace: activities and their lifecycle, the application, dialogs,
// platform fragments, LocalActivityManager, alarms and pending intents.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public static Context Context => Droid.App;
        public virtual void OnCreate() { }
    }

    public class Activity : ContextThemeWrapper
    {
        internal enum Life { New, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal Life State;
        internal bool Finishing;
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal readonly List<(int code, Result result, Intent data)> PendingResults = new List<(int, Result, Intent)>();
        internal Menu OptionsMenu;
        internal bool NeedsFocus;
        internal Android.Support.V4.App.FragmentManager SupportFragments;
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        FragmentManager _fragments;
        LayoutInflater _inflater;

        public Activity() { Window = new Window(this); }
        public Intent Intent { get; set; }
        public Activity Parent { get; internal set; }
        public bool IsFinishing => Finishing;
        public Application Application => Droid.App;
        public Window Window { get; }
        public View CurrentFocus => Window.Focused;
        public LayoutInflater LayoutInflater => _inflater ??= new LayoutInflater(this);
        public MenuInflater MenuInflater => new MenuInflater(this);
        public FragmentManager FragmentManager => _fragments ??= new FragmentManager(this);
        public string LocalClassName => Droid.JavaName(GetType());

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void SetContentView(int layoutResID) { Window.Content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, Window.Content, true); }
        public void SetContentView(View view) { Window.Content.RemoveAllViews(); Window.Content.AddView(view); }
        public T FindViewById<T>(int id) where T : View => (T)Window.Decor.FindViewById(id);
        public View FindViewById(int id) => Window.Decor.FindViewById(id);
        // The UI thread of the host start that made this activity: a stale one's work dies with its stopped loop.
        readonly UiLoop _ui = Droid.Ui;
        public void RunOnUiThread(Action action) => _ui.Run(action);
        /// <summary>
        /// Does nothing in this stub, unlike Android, which applies the given enter and exit
        /// animations to the activity transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void Finish()
        {
            if (Parent != null) { Parent.Finish(); return; }
            if (Finishing) return;
            Finishing = true;
            Droid.Activities.Finish(this);
        }
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public override void StartActivity(Intent intent) => Droid.Activities.Start(intent, this, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Droid.Activities.Start(intent, this, requestCode);

        internal void PerformCreate(Bundle state) { State = Life.Created; OnCreate(state); }
        internal void PerformStart() { SupportFragments?.Dispatch(); _fragments?.Dispatch(); OnStart(); State = Life.Started; SupportFragments?.Dispatch(); _fragments?.Dispatch(); }
        internal void PerformResume()
        {
            foreach (var r in PendingResults.ToList()) { PendingResults.Remove(r); OnActivityResult(r.code, r.result, r.data); }
            OnResume();
            State = Life.Resumed;
            NeedsFocus = true;
            SupportFragments?.Dispatch(); _fragments?.Dispatch();
            if (Parent == null && OptionsMenu == null) { OptionsMenu = new Menu(this); if (!OnCreateOptionsMenu(OptionsMenu)) OptionsMenu.Items.Clear(); }
        }
        internal void PerformPause() { State = Life.Paused; SupportFragments?.Dispatch(); _fragments?.Dispatch(); OnPause(); }
        internal void PerformStop() { if (!Finishing) OnSaveInstanceState(new Bundle()); State = Life.Stopped; SupportFragments?.Dispatch(); _fragments?.Dispatch(); OnStop(); }
        internal void PerformDestroy()
        {
            State = Life.Destroyed; SupportFragments?.Dispatch(); _fragments?.Dispatch();
            OnDestroy();
            foreach (var d in Dialogs.ToList()) d.Dismiss();
        }
        internal void DeliverResult(int code, Result result, Intent data) => PendingResults.Add((code, result, data));
        internal int FragmentLevel => State switch { Life.Created => 1, Life.Started or Life.Paused => 2, Life.Resumed => 3, Life.Stopped => 1, _ => 0 };
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal readonly Context Owner;
        internal bool Cancelable = true;
        public Dialog(Context context) { Owner = context; Window = new Window(context); }
        public Window Window { get; }
        internal bool IsShowing;
        public event EventHandler CancelEvent;
        internal event EventHandler DismissEvent;
        public void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Droid.Dialogs.Add(this);
            (Owner as Activity)?.Dialogs.Add(this);
        }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Droid.Dialogs.Remove(this);
            (Owner as Activity)?.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Cancel() { if (!IsShowing) return; CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored in this stub; on Android it sets whether a touch outside the dialog window
        /// cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        internal virtual IEnumerable<string> Describe() { yield break; }
        internal virtual Button FindButton(string text) => null;
        internal virtual bool ClickItem(string text) => false;
    }

    public class AlertDialog : Dialog
    {
        internal string Title, Message;
        internal readonly Button[] Buttons = new Button[3];
        internal IListAdapter Items;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        readonly LinearLayout _panel;

        public AlertDialog(Context context) : base(context) { _panel = new LinearLayout(context); Window.Content.AddView(_panel); }
        public void SetTitle(string title) => Title = title;
        public void SetMessage(string message) => Message = message;
        /// <summary>
        /// Maps -1, -2 and -3 to slots 0, 1 and 2; any other value throws here, where Android
        /// returns null.
        /// </summary>
        public Button GetButton(int whichButton) => Buttons[-whichButton - 1];
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = Buttons[-whichButton - 1] ??= new Button(Owner);
            b.Text = text;
            b.InternalClick = () => { handler?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); };
        }
        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(-3, text, handler);

        internal override IEnumerable<string> Describe()
        {
            var head = "dialog:" + (Title != null ? " \"" + Title + "\"" : "") + (Message != null ? " \"" + Message + "\"" : "");
            var extra = DescribeBody();
            if (extra != null) head += " " + extra;
            yield return head + string.Concat(Buttons.Where(b => b != null).Select(b => " [" + b.Text + "]"));
            if (Items != null)
                for (int i = 0; i < Items.Count; i++)
                    yield return $"  [{i}] {AndroidHost.RowText(Items.GetView(i, null, _panel))}";
        }
        internal virtual string DescribeBody() => null;
        internal override Button FindButton(string text) => Buttons.FirstOrDefault(b => b != null && string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
        internal override bool ClickItem(string text)
        {
            if (Items == null) return false;
            for (int i = 0; i < Items.Count; i++)
                if (int.TryParse(text, out var n) ? n == i : string.Equals(AndroidHost.RowText(Items.GetView(i, null, _panel)).Replace("\"", ""), text, StringComparison.OrdinalIgnoreCase))
                { ItemHandler?.Invoke(this, new DialogClickEventArgs(i)); Dismiss(); return true; }
            return false;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            string _title, _message;
            bool _cancelable = true;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> _buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
            IListAdapter _adapter;
            EventHandler<DialogClickEventArgs> _itemHandler;
            public Builder(Context context) { _context = context; }
            public Builder SetTitle(string title) { _title = title; return this; }
            public Builder SetMessage(string message) { _message = message; return this; }
            public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons.Add((-1, text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons.Add((-2, text, handler)); return this; }
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) { _adapter = adapter; _itemHandler = handler; return this; }
            public AlertDialog Create() => Configure(new AlertDialog(_context));
            internal T Configure<T>(T d) where T : AlertDialog
            {
                d.Title = _title; d.Message = _message; d.Items = _adapter; d.ItemHandler = _itemHandler;
                d.SetCancelable(_cancelable);
                foreach (var b in _buttons) d.SetButton(b.which, b.text, b.handler);
                return d;
            }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        /// <summary>
        /// Ignored in this stub, unlike Android, which switches between spinner and horizontal bar
        /// rendering.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }
        internal override IEnumerable<string> Describe()
        {
            yield return "progress:" + (Title != null ? " \"" + Title + "\"" : "") + (Message != null ? " \"" + Message + "\"" : "");
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener _listener;
        readonly DatePicker _picker;
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            _listener = listener;
            _picker = new DatePicker(context);
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton(-1, "OK", (s, e) => _listener?.OnDateSet(_picker, _picker.Year, _picker.Month, _picker.DayOfMonth));
            SetButton(-2, "Cancel", null);
        }
        public void UpdateDate(int year, int month, int dayOfMonth) => _picker.UpdateDate(year, month, dayOfMonth);
        internal override string DescribeBody() => $"date {_picker.Year:D4}-{_picker.Month + 1:D2}-{_picker.DayOfMonth:D2}";
        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    /// <summary>Platform fragments: headless ones and dialog fragments, following their activity's state.</summary>
    public class Fragment : Java.Lang.Object
    {
        internal int Level;
        internal string Tag;
        internal FragmentManager Manager;
        public Activity Activity { get; internal set; }
        public bool RetainInstance { get; set; }
        public virtual void OnAttach(Context context) { if (context is Activity a) OnAttach(a); }
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        internal void MoveTo(int target)
        {
            while (Level < target)
            {
                switch (++Level)
                {
                    case 1: OnAttach(Activity); OnCreate(null); OnActivityCreated(null); break;
                    case 2: OnStart(); break;
                    case 3: OnResume(); break;
                }
            }
            while (Level > target)
            {
                switch (Level--)
                {
                    case 3: OnPause(); break;
                    case 2: OnStop(); break;
                    case 1: OnDestroy(); OnDetach(); Activity = null; break;
                }
            }
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog = OnCreateDialog(savedInstanceState);
            Dialog.DismissEvent += (s, e) => { if (Manager != null) Manager.BeginTransaction().Remove(this).Commit(); };
        }
        public override void OnStart() { Dialog?.Show(); }
        public override void OnStop() { Dialog?.Dismiss(); }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Host;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        internal FragmentManager(Activity host) { Host = host; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => Fragments.FirstOrDefault(f => f.Tag == tag);
        internal void Dispatch() { foreach (var f in Fragments.ToList()) f.MoveTo(Host.FragmentLevel); }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<Action> _ops = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            _ops.Add(() => { fragment.Tag = tag; fragment.Manager = _manager; fragment.Activity = _manager.Host; _manager.Fragments.Add(fragment); fragment.MoveTo(_manager.Host.FragmentLevel); });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment)
        {
            _ops.Add(() => { if (_manager.Fragments.Remove(fragment)) { fragment.MoveTo(0); fragment.Manager = null; } });
            return this;
        }
        /// <summary>
        /// Always returns 0 here, whereas Android returns a negative number unless the transaction
        /// was added to the back stack.
        /// </summary>
        public int Commit() { var ops = _ops.ToList(); Droid.Ui.Post(() => ops.ForEach(o => o())); return 0; }
    }

    /// <summary>Hosts activities inside another (the tabs of a TabHost): their lifecycle follows the Dispatch calls.</summary>
    public class LocalActivityManager : Java.Lang.Object
    {
        internal readonly Activity ParentActivity;
        readonly bool _singleMode;
        readonly Dictionary<string, Activity> _activities = new Dictionary<string, Activity>();
        Activity _resumed;
        int _level;

        public LocalActivityManager(Activity parent, bool singleMode) { ParentActivity = parent; _singleMode = singleMode; }
        public Activity GetActivity(string id) => id != null && _activities.TryGetValue(id, out var a) ? a : null;

        internal Window StartActivity(string id, Intent intent)
        {
            if (!_activities.TryGetValue(id, out var a))
            {
                a = Droid.Activities.Create(intent.Deliver());
                a.Parent = ParentActivity;
                _activities[id] = a;
                if (_level >= 1) a.PerformCreate(null);
            }
            if (_singleMode && _resumed != null && _resumed != a && _resumed.State == Activity.Life.Resumed) _resumed.PerformPause();
            Bring(a, _level);
            _resumed = a;
            return a.Window;
        }

        void Bring(Activity a, int level)
        {
            if (level >= 1 && a.State == Activity.Life.New) a.PerformCreate(null);
            if (level >= 2 && a.State != Activity.Life.Resumed && a.State != Activity.Life.Destroyed) { if (a.State == Activity.Life.Created || a.State == Activity.Life.Stopped) a.PerformStart(); a.PerformResume(); }
        }

        public void DispatchCreate(Bundle state) { _level = 1; foreach (var a in _activities.Values.ToList()) Bring(a, 1); }
        public void DispatchResume() { _level = 2; if (_singleMode) { if (_resumed != null) Bring(_resumed, 2); } else foreach (var a in _activities.Values.ToList()) Bring(a, 2); }
        public void DispatchPause(bool finishing) { _level = 1; foreach (var a in _activities.Values.Where(a => a.State == Activity.Life.Resumed).ToList()) a.PerformPause(); }
        public void DispatchStop() { foreach (var a in _activities.Values.Where(a => a.State == Activity.Life.Paused).ToList()) a.PerformStop(); }
        public void DispatchDestroy(bool finishing)
        {
            _level = 0;
            foreach (var a in _activities.Values.ToList())
            {
                if (a.State == Activity.Life.Resumed) a.PerformPause();
                if (a.State == Activity.Life.Paused || a.State == Activity.Life.Started) a.PerformStop();
                if (a.State != Activity.Life.Destroyed && a.State != Activity.Life.New) a.PerformDestroy();
            }
            _activities.Clear();
            _resumed = null;
        }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000, Immutable = 0x04000000 }

    public class PendingIntent : Java.Lang.Object
    {
        internal readonly Intent Intent;
        internal readonly int RequestCode;
        PendingIntent(Intent intent, int requestCode) { Intent = intent; RequestCode = requestCode; }
        /// <summary>
        /// The context and flags are ignored and each call builds a new object; on Android,
        /// UpdateCurrent reuses a matching existing pending intent and replaces its extras.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, requestCode);
        internal bool Matches(PendingIntent other) => other != null && other.RequestCode == RequestCode && other.Intent.Component == Intent.Component && other.Intent.Action == Intent.Action;
        /// <summary>
        /// Does nothing in this stub, unlike Android, which cancels the pending intent so it can no
        /// longer be sent.
        /// </summary>
        public void Cancel() { }
    }

    /// <summary>Keeps the alarms set; the host delivers them (its "alarm" command) as broadcasts to their receivers.</summary>
    public class AlarmManager : Java.Lang.Object
    {
        internal readonly List<(long at, PendingIntent operation)> Alarms = new List<(long, PendingIntent)>();
        /// <summary>
        /// The alarm type is ignored and only the time is stored; Android uses it to choose the
        /// clock and whether the device is woken.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) { lock (Alarms) { Cancel(operation); Alarms.Add((triggerAtMillis, operation)); } }
        public void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation) => Set(type, triggerAtMillis, operation);
        /// <summary>
        /// Matching compares only request code, component and action, whereas Android's intent
        /// matching also compares data, type and categories.
        /// </summary>
        public void Cancel(PendingIntent operation) { lock (Alarms) Alarms.RemoveAll(a => a.operation.Matches(operation)); }
    }
}
