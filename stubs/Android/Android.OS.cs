// Stand-in for Mono.Android's Android.OS namespace: bundles, parcels, build information, battery enums and the clock.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Bundle() { }
        internal Bundle(Bundle other) { foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public void PutString(string key, string value) => Values[key] = value;
        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
        public void PutInt(string key, int value) => Values[key] = value;
        public int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public void PutLong(string key, long value) => Values[key] = value;
        public long GetLong(string key) => Values.TryGetValue(key, out var v) && v is long l ? l : 0L;
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public bool GetBoolean(string key, bool defaultValue) => Values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public void PutStringArray(string key, string[] value) => Values[key] = value?.ToArray();
        public string[] GetStringArray(string key) => Values.TryGetValue(key, out var v) ? (v as string[])?.ToArray() : null;
        public bool ContainsKey(string key) => Values.ContainsKey(key);
    }

    public interface IBinder : IJavaObject { }
    internal sealed class Binder : Java.Lang.Object, IBinder { }

    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>A parcel: values written in order and read back in the same order.</summary>
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> _values = new List<object>();
        int _pos;
        internal Parcel() { }
        object Next() => _pos < _values.Count ? _values[_pos++] : null;
        public void WriteInt(int value) => _values.Add(value);
        public int ReadInt() => Next() is int i ? i : 0;
        public void WriteString(string value) => _values.Add(value);
        public string ReadString() => Next() as string;
        public void WriteIntArray(int[] value) => _values.Add(value?.ToArray());
        public void WriteStringArray(string[] value) => _values.Add(value?.ToArray());
        public void ReadIntArray(int[] value) { var a = (int[])Next(); if (a == null || a.Length != value.Length) throw new Java.Lang.Exception("bad array lengths"); a.CopyTo(value, 0); }
        public void ReadStringArray(string[] value) { var a = (string[])Next(); if (a == null || a.Length != value.Length) throw new Java.Lang.Exception("bad array lengths"); a.CopyTo(value, 0); }

        /// <summary>Writes a parcelable and rebuilds it through its exported CREATOR, as passing it between activities does.</summary>
        internal static Java.Lang.Object RoundTrip(IParcelable p)
        {
            var getter = p.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .FirstOrDefault(m => m.GetParameters().Length == 0 && m.GetCustomAttributes(typeof(Java.Interop.ExportFieldAttribute), false)
                    .Cast<Java.Interop.ExportFieldAttribute>().Any(a => a.Name == "CREATOR"));
            // Without a CREATOR the same instance comes back, while Android fails to unmarshal
            // such a class.
            if (getter == null) return (Java.Lang.Object)p;
            var parcel = new Parcel();
            p.WriteToParcel(parcel, ParcelableWriteFlags.None);
            return ((IParcelableCreator)getter.Invoke(null, null)).CreateFromParcel(parcel);
        }
    }

    public enum BuildVersionCodes { JellyBeanMr1 = 17, M = 23, P = 28 }

    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// Every Build value is fixed here rather than read from the running device.
        /// </summary>
        public static string Manufacturer => "Zebra Technologies";
        public static string Model => "TC52";
        public static string Serial => "unknown";
        public static string Display => "stand-in";
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
        }
    }

    public enum BatteryStatus { Unknown = 1, Charging = 2, Discharging = 3, NotCharging = 4, Full = 5 }
    public enum BatteryPlugged { Ac = 1, Usb = 2, Wireless = 4 }

    public class Environment : Java.Lang.Object
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Android.Host.Droid.Folder("sdcard"));
    }

    public sealed class SystemClock : Java.Lang.Object
    {
        /// <summary>
        /// Elapsed time counts from this class's initialization, not from device boot as on
        /// Android.
        /// </summary>
        static readonly Stopwatch _boot = Stopwatch.StartNew();
        public static long ElapsedRealtime() => _boot.ElapsedMilliseconds;
    }
}
