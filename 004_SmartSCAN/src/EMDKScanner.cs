/*
 * Drives a Symbol EMDK barcode scanner as one app-wide object and passes each decoded barcode to a
 * single registered callback. The constructor asks EMDK for a manager. OnOpened then takes the
 * default scanner, subscribes to its data, applies the decoder settings and starts a read. Each
 * scan disables the scanner, strips a leading "L$" and hands the text on, so the scanner must be
 * enabled again, for example through EnableScanner, to read the next barcode. A disable requested
 * before the scanner exists is remembered in _startDisabled and applied once OnOpened finishes
 * set-up.
 */
using System;
using Android.OS;
using Android.Runtime;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using Android.App;

namespace SmartSCAN
{
    public class EMDKScanner : Java.Lang.Object
        , EMDKManager.IEMDKListener
        , IBarcodeScanner
    {
        /// <summary>
        /// The static initialiser creates the instance, which makes the constructor's EMDK request
        /// on first use of the class.
        /// </summary>
        static EMDKScanner _singleton = new EMDKScanner();
        public static EMDKScanner Instance { get { return _singleton; } }

        #region - Private Members
        /// <summary>
        /// Set by OnOpened and released by OnClosed or Dispose.
        /// </summary>
        private Symbol.XamarinEMDK.EMDKManager _emdkManager = null;
        private Symbol.XamarinEMDK.Barcode.BarcodeManager _barcodeManager = null;
        private Symbol.XamarinEMDK.Barcode.Scanner _scanner = null;
        /// <summary>
        /// Result of the GetEMDKManager request. IsResultsSuccess reads it.
        /// </summary>
        private Symbol.XamarinEMDK.EMDKResults _emdkResults = null;

        /// <summary>
        /// Set when DisableScanner runs before the scanner exists. OnOpened checks it after set-up,
        /// and EnableScanner clears it in the same no-scanner case.
        /// </summary>
        private bool _startDisabled = false;
        #endregion

        /// <summary>
        /// Private event, so handlers can only be attached through RegisterSuccessfulScan, which
        /// keeps at most one.
        /// </summary>
        private event HelperFunctions.SuccessfulScanDelegate _successfulScan;
        public event HelperFunctions.BarcodeScanErrorDelegate BarcodeScanError;

        public void RegisterSuccessfulScan(HelperFunctions.SuccessfulScanDelegate e)
        {
            // Clearing first makes registration replace any earlier handler rather than add to it,
            // so each scan reaches one handler.
            _successfulScan = null;
            _successfulScan += e;
        }

        public void UnregisterSuccessfulScan()
        {
            _successfulScan = null;
        }

        #region - Constructor/Destructor
        public EMDKScanner()
        {
            // The result is kept for IsResultsSuccess. The manager itself arrives later through
            // OnOpened on this listener.
            _emdkResults = EMDKManager.GetEMDKManager(Android.App.Application.Context, this);
        }
        #endregion

        #region - Event Handlers / OnDataScanned Delegate
        public void OnOpened(EMDKManager emdkManager)
        {
            // Set-up runs here because this callback is where the manager first becomes available.
            _emdkManager = emdkManager;
            InitScanner();
            // Applies a disable requested before the scanner existed. The returned task is not
            // awaited.
            if (_startDisabled)
            {
                DisableScanner("EMDKScanner.OnOpened");
            }
        }
        public void OnClosed()
        {
            // Releases the EMDK manager when it closes. The null check makes repeated calls
            // harmless.
            if (_emdkManager != null)
            {
                _emdkManager.Release();
                _emdkManager = null;
            }
        }
        public async Task EnableScanner(string from)
        {
            DebugLogWriter.Instance.WriteEnableScannerLog(from + " : Enable Scanner");
            try
            {
                if (_scanner != null)
                {
                    //If already enabled ignore
                    if (!_scanner.IsEnabled)
                    {
                        // Starts a read only when none is already pending. A scanner that is
                        // already enabled is left untouched.
                        _scanner.Enable();

                        if (!_scanner.IsReadPending)
                        {
                            _scanner.Read();
                        }
                        else
                        {
                            DebugLogWriter.Instance.WriteEnableScannerLog(from + " : Read Already Pending");
                        }
                    }
                }
                else
                {
                    // With no scanner yet, this cancels any stored disable, so OnOpened leaves the
                    // scanner enabled and reading after set-up.
                    _startDisabled = false;
                    DebugLogWriter.Instance.WriteEnableScannerLog(from + " : _scanner is null");
                }
            }
            catch(Exception ex)
            {
                // Failures are reported to Crashes only, not to the log files.
                Dictionary<string, string> props = HelperFunctions.AppCenterBasics("EMDKScanner.EnableScanner");
                Crashes.TrackError(ex, props);
            }
        }

        public async Task DisableScanner(string from)
        {
            DebugLogWriter.Instance.WriteEnableScannerLog(from + " : Disable Scanner");
            // Before OnOpened has built the scanner, the request is stored and applied after
            // set-up.
            if (_scanner == null)
            {
                _startDisabled = true;
            }
            else
            {
                // Clears any stored request, since the disable is applied now.
                _startDisabled = false;
                _scanner.Disable();
            }
        }

        public bool IsEnabled
        {
            get
            {
                // Returns false before set-up instead of throwing.
                if (_scanner == null)
                {
                    return false;
                }
                
                return _scanner.IsEnabled;                
            }
        }

        public bool IsSuccessfulScanRegistered
        {
            get
            {
                return (_successfulScan != null);
            }
        }

        public bool IsResultsSuccess
        {
            get
            {
                // True only when the EMDK request returned Success. It is false when the result is
                // null, for example after Dispose.
                return (_emdkResults != null && _emdkResults.StatusCode == EMDKResults.STATUS_CODE.Success);
            }
        }
        #endregion

        #region - Private Methods
        private void InitScanner()
        {
            // The _barcodeManager check means later OnOpened calls neither rebuild the scanner nor
            // subscribe scanner_Data again.
            if (_emdkManager != null && _barcodeManager == null)
            {
                // Get the feature object such as BarcodeManager object for accessing the feature.
                try
                {
                    // Gets the barcode feature from the manager, then the device's default
                    // scanner, which may be null.
                    _barcodeManager = (Symbol.XamarinEMDK.Barcode.BarcodeManager)_emdkManager.GetInstance(Symbol.XamarinEMDK.EMDKManager.FEATURE_TYPE.Barcode);
                    // Get default scanner defined on the device
                    _scanner = _barcodeManager.GetDevice(Symbol.XamarinEMDK.Barcode.BarcodeManager.DeviceIdentifier.Default);


                    if (_scanner != null)
                    {
                        //Assign scanner delegate for notifications
                        _scanner.Data += scanner_Data;

                        //Set the new configuration
                        _scanner.Enable();

                        // config the parameters of the barcode scanner
                        Symbol.XamarinEMDK.Barcode.ScannerConfig config = _scanner.GetConfig();

                        // The configuration is read after Enable, changed, and written back with
                        // SetConfig before the first Read. This setting turns on LED feedback for
                        // a good decode.
                        config.ScanParams.DecodeLEDFeedback = true;

                        // Turns on Code 128, Code 39, EAN-8, EAN-13, Interleaved 2 of 5 (with its
                        // two length settings), Australia Post, Data Matrix, QR and PDF417. Other
                        // symbologies keep the scanner's own settings.
                        config.DecoderParams.Code128.Enabled = true;
                        config.DecoderParams.Code39.Enabled = true;
                        config.DecoderParams.Ean8.Enabled = true;
                        config.DecoderParams.Ean13.Enabled = true;
                        config.DecoderParams.I2of5.Enabled = true;
                        config.DecoderParams.I2of5.Length1 = 6;
                        config.DecoderParams.I2of5.Length2 = 55;

                        config.DecoderParams.AustralianPostal.Enabled = true;

                        config.DecoderParams.DataMatrix.Enabled = true;
                        config.DecoderParams.QrCode.Enabled = true;
                        config.DecoderParams.Pdf417.Enabled = true;

                        _scanner.SetConfig(config);
                        // The first read starts here, so the scanner is live as soon as set-up
                        // ends unless a disable was stored.
                        _scanner.Read();
                    }
                    else
                    {
                        // A missing default scanner is only logged, and later EnableScanner calls
                        // then see a null scanner.
                        DebugLogWriter.Instance.WriteLog("Failed to enable scanner");
                    }
                }
                catch (ScannerException se)
                {
                    // Set-up failures are written to both the App and Exceptions logs.
                    DebugLogWriter.Instance.WriteLog("EMDK.InitScanner ScannerException:" + se.Message);
                    DebugLogWriter.Instance.WriteExceptionLog("EMDK.InitScanner", se);
                }
                catch (Exception e)
                {
                    DebugLogWriter.Instance.WriteLog("EMDK.InitScanner Exception:" + e.Message);
                    DebugLogWriter.Instance.WriteExceptionLog("EMDK.InitScanner", e);
                }
            }
        }

        /// <summary>
        /// Enable the BarcodeScanner
        /// </summary>
        public void StartScanner()
        {
            // Requires set-up to have created the scanner. Cancels any pending read, switches to a
            // software trigger that fires once, then reads again.
            _scanner.CancelRead();
            _scanner.TriggerType = Symbol.XamarinEMDK.Barcode.Scanner.TriggerTypes.SoftOnce;
            _scanner.Read();
        }

        void scanner_Data(object sender, Symbol.XamarinEMDK.Barcode.Scanner.DataEventArgs e)
        {
            // Disabling on every scan stops further reads until the scanner is enabled again.
            _scanner.Disable();
            // The barcode read event arguments providing read status and the read barcode's data in ScanDataCollection format
            Symbol.XamarinEMDK.Barcode.ScanDataCollection scanDataCollection = e.P0;
            _scanner_OnDataScanned(scanDataCollection);
        }

        private void _scanner_OnDataScanned(Symbol.XamarinEMDK.Barcode.ScanDataCollection scanData)
        {
            // Only a successful result is decoded. Anything else goes to BarcodeScanError with its
            // result code, tagged "EMDK Scanner".
            if ((scanData != null) && (Symbol.XamarinEMDK.Barcode.ScannerResults.Success == scanData.Result))
            {
                // For "L" type scans, need to remove the "L$" from the start of the scanned barcode
                // before we recognise the scan type. 
                string scannedCode = scanData.GetScanData().FirstOrDefault().Data;
                // Only the first item in the collection is used. For example, "L$12345" becomes
                // "12345", while "12345" passes through unchanged.
                if (scannedCode.StartsWith("L$"))
                {
                    scannedCode = scannedCode.Substring(2);
                }
                
                // With no handler registered, the scan is dropped without notice.
                _successfulScan?.Invoke(scannedCode);
            }
            else
            {
                BarcodeScanError?.Invoke("EMDK Scanner", scanData.Result.ToString());
            }
        }

        /// <summary>
        /// On an Idle status, starts a read if the scanner is enabled and no read is pending.
        /// statusStr holds either the idle message or the read error.
        /// </summary>
        void scanner_Status(object sender, Symbol.XamarinEMDK.Barcode.Scanner.StatusEventArgs e)
        {
            string statusStr = "";
            Symbol.XamarinEMDK.Barcode.StatusData.ScannerStates state = e.P0.State;
            if (state == Symbol.XamarinEMDK.Barcode.StatusData.ScannerStates.Idle)
            {
                statusStr = "Scanner is idle and ready to submit read.";
                try
                {
                    if (_scanner.IsEnabled && !_scanner.IsReadPending)
                    {
                        _scanner.Read();
                    }
                }
                catch (ScannerException e1)
                {
                    statusStr = e1.Message;
                }
            }
        }
        #endregion


        /// <summary>
        /// Releases the manager, results, barcode manager and scanner in that order, nulling each
        /// one so a repeat call skips it, then disposes the Java object.
        /// </summary>
        public void Dispose()
        {
            if (_emdkManager != null)
            {
                _emdkManager.Release();
                _emdkManager = null;
            }

            if (_emdkResults != null)
            {
                _emdkResults.Dispose();
                _emdkResults = null;
            }

            if (_barcodeManager != null)
            {
                _barcodeManager.Dispose();
                _barcodeManager = null;
            }

            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            base.Dispose();
        }
    }
}
