// Stand-in for Mono.Android's smaller namespaces: Android.Graphics, Android.Media, Android.Net, Android.Provider,
// Android.Telephony, Android.Text, Android.Util and the framework's own resource ids (Android.Resource).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Host;
using Android.Runtime;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Tabcontent = 16908305;
            public const int TabHost = 16908306;
            public const int Tabs = 16908307;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Title = 16908310;
        }
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
        public sealed class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
        public static Color Transparent => new Color(0);
        public int ToArgb() => _argb;
        public static implicit operator int(Color c) => c._argb;
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }
    public class Typeface : Java.Lang.Object { }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    /// <summary>Text measured at about half the text size per character.</summary>
    public class Paint : Java.Lang.Object
    {
        public float TextSize { get; set; } = 28f;
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            // Top is always minus the text size, and Left and Bottom are zero, whatever the
            // characters, unlike Android, which gives the measured glyph box. Five characters at
            // the default 28 give a box 70 wide and 28 high.
            bounds.Left = 0; bounds.Top = -(int)TextSize; bounds.Bottom = 0;
            bounds.Right = (int)((end - start) * TextSize * 0.5f);
        }
    }
}

namespace Android.Media
{
    public class AudioAttributes : Java.Lang.Object { }
    public class AudioManager : Java.Lang.Object { }
    public enum Stream { Music = 3, Notification = 5 }
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    /// <summary>Plays to the host's log.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        readonly int _resid;
        MediaPlayer(int resid) { _resid = resid; }
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(resid);
        public event EventHandler Completion;
        /// <summary>
        /// The stream type is ignored here and Release does nothing, while Android routes playback
        /// by stream and frees the player on release.
        /// </summary>
        public void SetAudioStreamType(Stream streamtype) { }
        public void Start()
        {
            Droid.Note("sound", Droid.Res.Name("Raw", _resid) ?? _resid.ToString());
            // Completion is posted straight after the log note rather than when audio ends, and
            // Create never returns null, unlike Android on a resource it cannot open.
            Droid.Ui.Post(() => Completion?.Invoke(this, EventArgs.Empty));
        }
        public void Release() { }
    }

    public class Ringtone : Java.Lang.Object
    {
        readonly Android.Net.Uri _uri;
        internal Ringtone(Android.Net.Uri uri) { _uri = uri; }
        public void Play() => Droid.Note("sound", _uri.ToString());
    }

    public class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
        public static Ringtone GetRingtone(Context context, Android.Net.Uri ringtoneUri) => new Ringtone(ringtoneUri);
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _s;
        Uri(string s) { _s = s; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string Path => System.Uri.TryCreate(_s, UriKind.Absolute, out var u) ? u.AbsolutePath : _s;
        public override string ToString() => _s;
    }

    /// <summary>The device is on Wi-Fi until the host broadcasts a connectivity change: noConnectivity=true (no network)
    /// or networkType=0 (mobile) / 1 (Wi-Fi).</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                var last = Droid.Broadcasts.Sticky(ConnectivityAction);
                if (last?.GetBooleanExtra("noConnectivity", false) == true) return null;
                return new NetworkInfo { TypeName = last?.GetIntExtra("networkType", 1) == 0 ? "MOBILE" : "WIFI" };
            }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Both are fixed at true in this stub, whereas Android reports the network's actual state.
        /// </summary>
        public bool IsAvailable => true;
        public bool IsConnected => true;
        public string TypeName { get; internal set; }
    }
}

namespace Android.Provider
{
    public class Settings : Java.Lang.Object
    {
        public const string ActionSecuritySettings = "android.settings.SECURITY_SETTINGS";
        public class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";
            public const string InstallNonMarketApps = "install_non_market_apps";
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? Droid.Device.AndroidId : null;
            /// <summary>
            /// Only InstallNonMarketApps is known, always as 1; any other name throws, where
            /// Android reads the stored setting.
            /// </summary>
            public static int GetInt(ContentResolver resolver, string name) => name == InstallNonMarketApps ? 1 : throw new SettingNotFoundException(name);
        }
        public class SettingNotFoundException : Java.Lang.Exception { public SettingNotFoundException(string name) : base(name) { } }
    }
}

namespace Android.Telephony
{
    public enum PhoneType { None = 0, Gsm = 1, Cdma = 2 }

    /// <summary>The Zebra handheld has no phone.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType => PhoneType.None;
        public int PhoneCount => 0;
        public string DeviceId => null;
    }
}

namespace Android.Text
{
    public interface IInputFilter : IJavaObject { }
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        internal readonly int Max;
        public InputFilterLengthFilter(int max) { Max = max; }
    }

    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2 }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Util
{
    [Flags]
    public enum Base64Flags { Default = 0, None = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

    public class Base64 : Java.Lang.Object
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var s = Convert.ToBase64String(input);
            if ((flags & Base64Flags.NoPadding) != 0) s = s.TrimEnd('=');
            if ((flags & Base64Flags.UrlSafe) != 0) s = s.Replace('+', '-').Replace('/', '_');
            if ((flags & Base64Flags.NoWrap) != 0) return s;
            var nl = (flags & Base64Flags.Crlf) != 0 ? "\r\n" : "\n";
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i += 76) sb.Append(s, i, Math.Min(76, s.Length - i)).Append(nl);
            return sb.ToString();
        }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }
    public enum DisplayMetricsDensity { Xhigh = 320 }

    /// <summary>A 720 x 1280 screen at 320 dpi, as on a Zebra TC52.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 720;
        public int HeightPixels { get; set; } = 1280;
        public float Density { get; set; } = 2f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xhigh;
    }
}

namespace Android.Graphics.Drawables
{
    internal static class Namespace { }
}
