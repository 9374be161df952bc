// Stand-ins for the vendor SDKs the app calls: Zebra's EMDK (Symbol.XamarinEMDK, Com.Symbol.Emdk.Barcode),
// Honeywell's Honeywell.AIDC.CrossPlatform, ZXing.Mobile's camera scanner and Microsoft.AppCenter.
// The device is a Zebra handheld: its scanner delivers the host's "scan" input; no Honeywell reader is connected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.Runtime;

namespace Symbol.XamarinEMDK
{
    /// <summary>
    /// Unlike EMDK, whose feature objects come from the device service, this manager is built in
    /// place.
    /// </summary>
    public class EMDKManager : Java.Lang.Object
    {
        EMDKManager() { }
        /// <summary>Opens the manager: the listener's OnOpened runs later on the UI thread.</summary>
        public static EMDKResults GetEMDKManager(Context context, IEMDKListener listener)
        {
            var m = new EMDKManager();
            Droid.Ui.Post(() => listener.OnOpened(m));
            return new EMDKResults(EMDKResults.STATUS_CODE.Success);
        }
        public Java.Lang.Object GetInstance(FEATURE_TYPE featureType) => featureType == FEATURE_TYPE.Barcode ? new Barcode.BarcodeManager() : null;
        /// <summary>
        /// Empty in this stub, so nothing is freed; the EMDK release frees the manager and its
        /// feature objects.
        /// </summary>
        public void Release() { }

        public interface IEMDKListener : IJavaObject
        {
            void OnOpened(EMDKManager emdkManager);
            void OnClosed();
        }
        public sealed class FEATURE_TYPE : Java.Lang.Object
        {
            FEATURE_TYPE() { }
            public static FEATURE_TYPE Barcode { get; } = new FEATURE_TYPE();
        }
    }

    public class EMDKResults : Java.Lang.Object
    {
        internal EMDKResults(STATUS_CODE code) { StatusCode = code; }
        public STATUS_CODE StatusCode { get; }
        public sealed class STATUS_CODE : Java.Lang.Object
        {
            STATUS_CODE() { }
            public static STATUS_CODE Success { get; } = new STATUS_CODE();
        }
    }
}

namespace Symbol.XamarinEMDK.Barcode
{
    public class BarcodeManager : Java.Lang.Object
    {
        /// <summary>
        /// The identifier is ignored here, so every call returns the one shared scanner; EMDK looks
        /// up the device that matches the identifier.
        /// </summary>
        public Scanner GetDevice(DeviceIdentifier deviceIdentifier) => Scanner.Device;
        public sealed class DeviceIdentifier : Java.Lang.Object
        {
            DeviceIdentifier() { }
            public static DeviceIdentifier Default { get; } = new DeviceIdentifier();
        }
    }

    /// <summary>The handheld's scanner: a host scan is delivered (on a binder thread) while it is enabled with a read pending.</summary>
    public class Scanner : Java.Lang.Object
    {
        internal static readonly Scanner Device = new Scanner();
        ScannerConfig _config = new ScannerConfig();
        Scanner() { }
        public bool IsEnabled { get; private set; }
        public bool IsReadPending { get; private set; }
        public TriggerTypes TriggerType { get; set; }
        public event EventHandler<DataEventArgs> Data;
        public void Enable() => IsEnabled = true;
        public void Disable() { IsEnabled = false; IsReadPending = false; }
        public void Read()
        {
            if (!IsEnabled) throw new ScannerException("Scanner is not enabled");
            if (IsReadPending) throw new ScannerException("A read is already pending");
            IsReadPending = true;
        }
        public void CancelRead() => IsReadPending = false;
        public ScannerConfig GetConfig() => _config;
        public void SetConfig(ScannerConfig config) => _config = config;

        internal void Reset() { Data = null; Disable(); _config = new ScannerConfig(); }

        internal bool Deliver(string barcode)
        {
            if (!IsEnabled || !IsReadPending) return false;
            IsReadPending = false;
            Data?.Invoke(this, new DataEventArgs(new ScanDataCollection(ScannerResults.Success, barcode)));
            return true;
        }

        public class DataEventArgs : EventArgs
        {
            public DataEventArgs(ScanDataCollection p0) { P0 = p0; }
            public ScanDataCollection P0 { get; }
        }
        public class StatusEventArgs : EventArgs
        {
            public StatusEventArgs(StatusData p0) { P0 = p0; }
            public StatusData P0 { get; }
        }
        public sealed class TriggerTypes : Java.Lang.Object
        {
            TriggerTypes() { }
            public static TriggerTypes SoftOnce { get; } = new TriggerTypes();
        }
    }

    public class ScanDataCollection : Java.Lang.Object
    {
        readonly List<ScanData> _data;
        internal ScanDataCollection(ScannerResults result, string data) { Result = result; _data = new List<ScanData> { new ScanData(data) }; }
        public ScannerResults Result { get; }
        public IList<ScanData> GetScanData() => _data.ToList();
        public class ScanData : Java.Lang.Object
        {
            internal ScanData(string data) { Data = data; }
            public string Data { get; }
        }
    }

    public sealed class ScannerResults : Java.Lang.Object
    {
        readonly string _name;
        ScannerResults(string name) { _name = name; }
        public static ScannerResults Success { get; } = new ScannerResults("SUCCESS");
        public override string ToString() => _name;
    }

    public class ScannerConfig : Java.Lang.Object
    {
        public DecoderParameters DecoderParams { get; } = new DecoderParameters();
        public ScanParameters ScanParams { get; } = new ScanParameters();
        public class DecoderParameters : Java.Lang.Object
        {
            public SymbologyDecoder Code128 { get; } = new SymbologyDecoder();
            public SymbologyDecoder Code39 { get; } = new SymbologyDecoder();
            public SymbologyDecoder Ean8 { get; } = new SymbologyDecoder();
            public SymbologyDecoder Ean13 { get; } = new SymbologyDecoder();
            public SymbologyDecoder I2of5 { get; } = new SymbologyDecoder();
            public SymbologyDecoder AustralianPostal { get; } = new SymbologyDecoder();
            public SymbologyDecoder DataMatrix { get; } = new SymbologyDecoder();
            public SymbologyDecoder QrCode { get; } = new SymbologyDecoder();
            public SymbologyDecoder Pdf417 { get; } = new SymbologyDecoder();
            public class SymbologyDecoder : Java.Lang.Object
            {
                public bool Enabled { get; set; }
                public int Length1 { get; set; }
                public int Length2 { get; set; }
            }
        }
        public class ScanParameters : Java.Lang.Object
        {
            public bool DecodeLEDFeedback { get; set; }
        }
    }

    public class ScannerException : Java.Lang.Exception
    {
        public ScannerException(string message) : base(message) { }
    }

    public class StatusData : Java.Lang.Object
    {
        internal StatusData(ScannerStates state) { State = state; }
        public ScannerStates State { get; }
        public sealed class ScannerStates : Java.Lang.Object
        {
            ScannerStates() { }
            public static ScannerStates Idle { get; } = new ScannerStates();
        }
    }
}

namespace Com.Symbol.Emdk.Barcode
{
    internal static class Namespace { }
}

namespace Honeywell.AIDC.CrossPlatform
{
    public class BarcodeDataArgs : EventArgs
    {
        public BarcodeDataArgs(string data) { Data = data; }
        public string Data { get; }
    }

    public class BarcodeReaderInfo
    {
        public string ScannerName { get; set; }
    }

    /// <summary>No Honeywell reader is connected to this device.</summary>
    public class BarcodeReader
    {
        /// <summary>
        /// Both arguments are ignored in this stub, and no reader is bound; the Honeywell
        /// constructor binds to the named reader.
        /// </summary>
        public BarcodeReader(string scannerName, object context) { }
        public static Task<IList<BarcodeReaderInfo>> GetConnectedBarcodeReaders() => Task.FromResult<IList<BarcodeReaderInfo>>(new List<BarcodeReaderInfo>());
        public bool IsReaderOpened => false;
        public SettingKeysClass SettingKeys { get; } = new SettingKeysClass();
        public SettingValuesClass SettingValues { get; } = new SettingValuesClass();
        public event EventHandler<BarcodeDataArgs> BarcodeDataReady;
        static Task<Result> NoReader() => Task.FromResult(new Result(Result.Codes.NO_READER, "No barcode reader connected"));
        public Task<Result> OpenAsync() => NoReader();
        public Task<Result> EnableAsync(bool enable) => NoReader();
        public Task<Result> SetAsync(Dictionary<string, object> settings) => NoReader();

        public class Result
        {
            internal Result(Codes code, string message) { Code = code; Message = message; }
            public Codes Code { get; }
            public string Message { get; }
            public enum Codes { SUCCESS, READER_ALREADY_OPENED, NO_READER }
        }
        public class SettingKeysClass
        {
            public string TriggerScanMode => "TRIG_SCAN_MODE";
            public string Code128Enabled => "DEC_CODE128_ENABLED";
            public string Code39Enabled => "DEC_CODE39_ENABLED";
            public string Ean8Enabled => "DEC_EAN8_ENABLED";
            public string Ean8CheckDigitTransmitEnabled => "DEC_EAN8_CHECK_DIGIT_TRANSMIT";
            public string Ean13Enabled => "DEC_EAN13_ENABLED";
            public string Ean13CheckDigitTransmitEnabled => "DEC_EAN13_CHECK_DIGIT_TRANSMIT";
            public string Interleaved25Enabled => "DEC_I25_ENABLED";
            public string Interleaved25MaximumLength => "DEC_I25_MAX_LENGTH";
            public string Postal2DMode => "DEC_POSTAL_2D_MODE";
        }
        public class SettingValuesClass
        {
            public string TriggerScanMode_OneShot => "oneShot";
            public string Postal2DMode_Usps => "usps";
        }
    }
}

namespace ZXing
{
    public class Result
    {
        public Result(string text) { Text = text; }
        public string Text { get; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions { }

    /// <summary>The camera scan: answered by the host's next "camera" input (null if the user backs out).</summary>
    public class MobileBarcodeScanner
    {
        public string CancelButtonText { get; set; }
        /// <summary>
        /// Empty in this stub; ZXing.Mobile sets up its Android platform support from the
        /// application here.
        /// </summary>
        public static void Initialize(Android.App.Application app) { }
        public Task<Result> Scan() => Scan(null);
        /// <summary>
        /// The options are ignored and no camera view opens; ZXing.Mobile applies them to a live
        /// camera scan.
        /// </summary>
        public async Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            var text = await Droid.Camera.Next();
            return text == null ? null : new Result(text);
        }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The secret is ignored and nothing is sent to App Center, unlike the SDK, which starts
        /// its services with it; only a note naming the service types is recorded.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) => Droid.Note("appcenter", "start " + string.Join(", ", services.Select(s => s.Name)));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// The properties are dropped and no event is sent; only the name is noted, unlike App
        /// Center, which uploads both.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) => Droid.Note("appcenter", "event " + name);
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// Nothing reaches App Center, unlike the SDK, which reports the error; the exception's
        /// type, message and any properties go into a "trackerror" note instead.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
            => Droid.Note("trackerror", $"{exception?.GetType().Name}: {exception?.Message}" + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
    }
}
