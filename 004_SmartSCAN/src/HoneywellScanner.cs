/*
 * Wraps a Honeywell barcode reader as a process-wide singleton behind IBarcodeScanner. InitScanner
 * looks up the connected readers. When exactly one is present, OpenReader opens it, applies
 * symbology settings, subscribes to its data event and enables scanning. Each decoded barcode has
 * an optional prefix stripped and is passed to the single callback registered with
 * RegisterSuccessfulScan. EnableScanner and DisableScanner toggle scanning and record the
 * requested state in IsEnabled; they reach the hardware only after InitScanner has created the
 * reader.
 */
using Honeywell.AIDC.CrossPlatform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SmartSCAN
{
    public class HoneywellScanner : IBarcodeScanner
    {
        public static HoneywellScanner Instance
        {
            get { return _singleton; }
        }

        /// <summary>
        /// Created when the type is first used; _reader stays null until InitScanner finds exactly
        /// one connected reader.
        /// </summary>
        private static HoneywellScanner _singleton = new HoneywellScanner();
        BarcodeReader _reader = null;

        private bool _isEnabled = false;
        private object _isEnabledLock = new Object();

        /// <summary>
        /// Holds at most one handler, because RegisterSuccessfulScan clears it before adding.
        /// </summary>
        private event HelperFunctions.SuccessfulScanDelegate _successfulScan = null;

        public event HelperFunctions.BarcodeScanErrorDelegate BarcodeScanError;

        public bool IsEnabled { get { return _isEnabled; } }

        public bool IsSuccessfulScanRegistered
            => _successfulScan != null;

        /// <summary>
        /// Always true for this scanner.
        /// </summary>
        public bool IsResultsSuccess
            => true;

        public void RegisterSuccessfulScan(HelperFunctions.SuccessfulScanDelegate e)
        {
            // Clearing first makes registration replace rather than add; registering A and then B
            // delivers scans to B only.
            _successfulScan = null; 
            _successfulScan += e;
        }

        public void UnregisterSuccessfulScan()
        {
            _successfulScan = null;
        }

        /// <summary>
        /// Initalises Hand Scanner
        /// </summary>
        /// <returns></returns>
        public async Task InitScanner()
        {
            try
            {
                DebugLogWriter.Instance.WriteLog("HoneywellScanner.InitScanner");
                // Failures here and in OpenReader are logged and not rethrown, so callers see a
                // failed init only as _reader being null or unopened.
                var scanners = await BarcodeReader.GetConnectedBarcodeReaders();
                DebugLogWriter.Instance.WriteLog("HoneywellScanner.InitScanner - Count=" + scanners.Count);


                // With zero readers, or more than one, _reader stays null and Enable or Disable
                // only log "not ready".
                if (scanners.Count == 1)
                {
                    _reader = new Honeywell.AIDC.CrossPlatform.BarcodeReader(scanners.FirstOrDefault().ScannerName, null);
                    await OpenReader();
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("HoneywellScanner.InitScanner.GetConnectedBarcodeReaders ScannerException:" + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("HoneywellScanner.InitScanner.GetConnectedBarcodeReaders", ex);
            }
        }

        /// <summary>
        /// Opens the reader, applies the settings and enables it
        /// </summary>
        private async Task OpenReader()
        {
            try
            {
                DebugLogWriter.Instance.WriteLog("HoneywellScanner.OpenReader");
                var result = await _reader.OpenAsync();
                // READER_ALREADY_OPENED counts as success, so settings, event subscription and
                // enabling still go ahead on an already open reader.
                if (result.Code == BarcodeReader.Result.Codes.SUCCESS || result.Code == BarcodeReader.Result.Codes.READER_ALREADY_OPENED)
                {
                    // This async void call is not awaited, so the subscription and EnableAsync
                    // below can run before SetAsync finishes; its own failures are handled inside
                    // it.
                    SetScannerAndSymbologySettings();

                    _reader.BarcodeDataReady += MBarcodeReader_BarcodeDataReady;
                    DebugLogWriter.Instance.WriteLog("HoneywellScanner.OpenReader - SUCCESS");

                    //this will turn on as a default
                    var result2 = await _reader.EnableAsync(true);
                }
                else
                {
                    DebugLogWriter.Instance.WriteLog("HoneywellScanner.OpenReader - FAILED. Message=" + result.Message);
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("HoneywellScanner.InitScanner.OpenReader ScannerException:" + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("HoneywellScanner.InitScanner.OpenReader", ex);
            }
        }

        /// <summary>
        /// Sets the scanner and symbology settings
        /// </summary>
        private async void SetScannerAndSymbologySettings()
        {
            try
            {
                // Settings can only be applied to an opened reader; a closed reader gets nothing.
                if (_reader.IsReaderOpened)
                {
                    //set symbology and cancel (decode) on bar code ok event
                    var settings2 = new Dictionary<string, object> {
                        { _reader.SettingKeys.TriggerScanMode, _reader.SettingValues.TriggerScanMode_OneShot },
                        { _reader.SettingKeys.Code128Enabled, true},
                        { _reader.SettingKeys.Code39Enabled, true},
                        { _reader.SettingKeys.Ean8Enabled, true}, 
                        { _reader.SettingKeys.Ean8CheckDigitTransmitEnabled, true},
                        { _reader.SettingKeys.Ean13Enabled, true},
                        { _reader.SettingKeys.Ean13CheckDigitTransmitEnabled, true},
                        { _reader.SettingKeys.Interleaved25Enabled, true},
                        { _reader.SettingKeys.Interleaved25MaximumLength, 100 },
                        { _reader.SettingKeys.Postal2DMode, _reader.SettingValues.Postal2DMode_Usps},
                    };


                    //set settings, if successful, barcode symbology are also saved as active setting on the same call
                    var result = await _reader.SetAsync(settings2);
                }
            }
            catch (Exception ex)
            {
                var from = "HoneywellScanner.SetScannerAndSymbologySettings";
                // Failures are written to the local exception log and also sent through the REST
                // exception service.
                var appexception = RestServiceFunctions.CreateAppException(ex, from, true);

                DebugLogWriter.Instance.WriteExceptionLog(from, ex);
                RestServiceFunctions.SendApplicationExceptionLogAsync(appexception);
            }
        }

        /// <summary>
        /// Enables the Scanner
        /// </summary>
        /// <param name="from">For debugging - who is calling Enable</param>
        /// <returns></returns>
        public async Task EnableScanner(string from)
        {
            try
            {
                DebugLogWriter.Instance.WriteEnableScannerLog(from + " : Enable Scanner");
                if (_reader != null)
                {
                    await _reader.EnableAsync(true);
                }
                else
                {
                    DebugLogWriter.Instance.WriteEnableScannerLog(from + " : _scanner is not ready");
                }


                // Set even when _reader is null, so IsEnabled reflects the last request rather
                // than the reader's actual state.
                _isEnabled = true;


            }
            catch (Exception ex)
            {
                var from2 = "HoneywellScanner.EnableScanner";
                var appexception = RestServiceFunctions.CreateAppException(ex, from2, true);

                DebugLogWriter.Instance.WriteExceptionLog(from2, ex);
                RestServiceFunctions.SendApplicationExceptionLogAsync(appexception);
            }
        }

        /// <summary>
        /// Disable Scanning
        /// </summary>
        /// <param name="from">For debugging - who is calling Disable Scanner</param>
        /// <returns></returns>
        public async Task DisableScanner(string from)
        {
            // Has no try/catch, so an exception from EnableAsync(false) reaches the caller; the
            // reader must also be opened, not just created, before it is touched.
            DebugLogWriter.Instance.WriteEnableScannerLog(from + " : Disable Scanner");

            if (_reader != null && _reader.IsReaderOpened)
            {
                await _reader.EnableAsync(false);
            }
            else
            {
                DebugLogWriter.Instance.WriteEnableScannerLog(from + " : _scanner is not ready");
            }

            _isEnabled = false;
        }

        private void MBarcodeReader_BarcodeDataReady(object sender, BarcodeDataArgs e)
        {
            //try remove prefix incase scanner does so
            var barcode = e.Data;

            // Example: "L$12345" becomes "12345", while data without the prefix passes unchanged.
            if (barcode.StartsWith("L$"))
            {
                barcode = barcode.Substring(2);
            }

            // If no callback is registered, the scan is dropped.
            _successfulScan?.Invoke(barcode);
        }
    }
}
