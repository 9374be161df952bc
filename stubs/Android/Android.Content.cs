// Stand-in for Mono.Android's Android.Content namespaces (Context, Intent, receivers, shared preferences, PM, Res).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { NoHistory = 0x40000000, ClearTop = 0x04000000, NewTask = 0x10000000, ClearTask = 0x00008000 }

    /// <summary>Every context of the device shares one state: the host's (services, preferences, receivers, folders).</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string AudioService = "audio";
        public const string TelephonyService = "phone";

        public virtual Java.Lang.Object GetSystemService(string name) => Droid.SystemService(name, this);
        public virtual Res.Resources Resources => Res.Resources.System;
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Droid.Broadcasts.Register(this, receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Droid.Broadcasts.Unregister(receiver);
        public virtual string PackageName => Droid.Package.Name;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual PM.PackageManager PackageManager => PM.PackageManager.Instance;
        public virtual Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(Droid.Folder("sdcard", "Android", "data", PackageName, "files", type ?? ""));
        public virtual Context ApplicationContext => Droid.App;
        public virtual void StartActivity(Intent intent) => Droid.Activities.Start(intent, null, -1);
    }

    public class ContextWrapper : Context
    {
        /// <summary>
        /// Always gives the application here, whatever the wrapper was built on; on Android it is
        /// the context the wrapper was constructed or attached with.
        /// </summary>
        public Context BaseContext => Droid.App;
    }

    public interface IDialogInterface : IJavaObject
    {
        void Dismiss();
        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionBatteryOkay = "android.intent.action.BATTERY_OKAY";
        public const string ActionBatteryLow = "android.intent.action.BATTERY_LOW";
        public const string ActionPowerConnected = "android.intent.action.ACTION_POWER_CONNECTED";
        public const string ActionPowerDisconnected = "android.intent.action.ACTION_POWER_DISCONNECTED";
        public const string ActionView = "android.intent.action.VIEW";

        internal Type Component;
        internal readonly Bundle Bundle = new Bundle();
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Context packageContext, Java.Lang.Class type) { Component = type.Type; }

        public string Action { get; set; }
        public ActivityFlags Flags { get; set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public Bundle Extras => Bundle.Values.Count == 0 ? null : new Bundle(Bundle);

        Intent Put(string name, object value) { Bundle.Values[name] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value?.ToArray());
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value?.ToList());

        object Get(string name) => Bundle.Values.TryGetValue(name, out var v) ? v : null;
        public string GetStringExtra(string name) => Get(name) as string;
        /// <summary>
        /// A string extra that parses as a number is returned here, and likewise for booleans
        /// below; Android instead returns the default when the stored type differs.
        /// </summary>
        public int GetIntExtra(string name, int defaultValue) => Get(name) switch { int i => i, string s when int.TryParse(s, out var i) => i, _ => defaultValue };
        public bool GetBooleanExtra(string name, bool defaultValue) => Get(name) switch { bool b => b, string s when bool.TryParse(s, out var b) => b, _ => defaultValue };
        public string[] GetStringArrayExtra(string name) => (Get(name) as string[])?.ToArray();
        public IList<string> GetStringArrayListExtra(string name) => (Get(name) as List<string>)?.ToList();
        public Java.Lang.Object GetParcelableExtra(string name) => Get(name) as Java.Lang.Object;

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }

        /// <summary>The copy the receiving side gets: parcelables are written out and rebuilt, as Android does.</summary>
        internal Intent Deliver()
        {
            var copy = new Intent { Component = Component, Action = Action, Flags = Flags, Data = Data, Type = Type };
            foreach (var kv in Bundle.Values)
                copy.Bundle.Values[kv.Key] = kv.Value is IParcelable p && !(p is Intent) ? Parcel.RoundTrip(p) : kv.Value;
            return copy;
        }

        public int DescribeContents() => 0;
        /// <summary>
        /// Writes nothing in this stub, unlike Android, which writes the intent's action, data,
        /// type, flags, component and extras to the parcel.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) { }
        public override string ToString() => $"Intent {{ {Action ?? Component?.Name} }}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        public IntentFilter(string action) { Actions.Add(action); }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    public interface ISharedPreferences : IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        bool Commit();
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, Density = 0x1000 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
        public long LastUpdateTime { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        /// <summary>
        /// The flags argument is ignored here, and any name but this package's throws; Android
        /// returns information for any installed package and uses flags to select optional fields.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var p = Droid.Package;
            if (packageName != p.Name) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = p.Name, VersionName = p.VersionName, VersionCode = p.VersionCode, LastUpdateTime = p.LastUpdateTime };
        }
        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public int GetColor(int id) => Droid.Res.Color(id);
        /// <summary>
        /// The theme argument is ignored here, unlike Android, where it resolves theme-dependent
        /// colour values.
        /// </summary>
        public int GetColor(int id, Theme theme) => Droid.Res.Color(id);
        public class Theme : Java.Lang.Object { }
        public class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
    }
}
