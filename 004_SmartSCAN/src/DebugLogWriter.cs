/*
 * Keeps dated text log files in one folder for the whole app through a single shared instance,
 * archives older logs into timestamped zip files, and uploads those zips. Initialise must run
 * first. It stores the folder, builds the dated paths through UpdateFilePaths, writes a separator
 * into the app log, zips older logs, deletes leftover .apk files and sets the after-midnight zip
 * alarm. Each Write method appends one timestamped entry to its own file while holding a lock on
 * the shared instance, and does nothing until its path has been built. Most failures are caught
 * and recorded in App Center Crashes or the Exceptions log rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Util.Zip;
using Microsoft.AppCenter.Crashes;

namespace SmartSCAN
{
    public class DebugLogWriter
    {
        /// <summary>
        /// Timestamp prefix for every log line: day first, two-digit year, then the time to the
        /// millisecond.
        /// </summary>
        private const string _LOG_DATE_FORMAT = "dd/MM/yy HH:mm:ss.fff";
        /// <summary>
        /// Set at the start of each ZipPreviousLogs run. CheckIfLogsNeedToBeZipped compares its
        /// calendar date with today's, and because its default value is DateTime.MinValue, that
        /// check is true before any zip has run.
        /// </summary>
        DateTime _lastZipDate;

        /// <summary>
        /// Created by the static initialiser. It is also the lock object for path updates and every
        /// file write, so only one write runs at a time across all the log files.
        /// </summary>
        static readonly DebugLogWriter _instance = new DebugLogWriter();
        /// <summary>
        /// Set by any caught failure in initialisation, path building, .apk cleanup or zipping.
        /// Once set it stays set for the life of the instance, and Initialise returns its negation.
        /// </summary>
        bool _errorInitialising = false;

        /// <summary>
        /// Folder holding every log and zip. It is set only by Initialise, so the dated paths below
        /// stay null until that runs.
        /// </summary>
        string _defaultPath;
        /// <summary>
        /// Dated file paths rebuilt by UpdateFilePaths. Each Write method checks its own path for
        /// null before writing.
        /// </summary>
        string _appPath;
        string _exceptionPath;
        string _enableScannerLogs;
        string _networkLoggingPath;
        string _freightScanLogsPath;
        string _pickDocketLogsPath;


        /// <summary>
        /// A new receiver is created on every Initialise call. ShutDownZipAlarm cancels the one
        /// held here, and the field is null before Initialise.
        /// </summary>
        ScheduledLogZipReceiver _scheduleZipLogs;

        public static DebugLogWriter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Private constructor, so all callers share Instance.
        /// </summary>
        private DebugLogWriter()
        { }

        //=========================================================
        public bool Initialise(string defaultPath)
        {
            // This should be called as soon as possible on app start. It takes a while to return so call from a separate task!!!
            _defaultPath = defaultPath;

            // Builds today's paths before the separator write. If the folder is null, that write
            // fails below and is recorded as an initialisation error.
            UpdateFilePaths();

            try
            {
                // Appends a blank line and a dashed rule so each start-up is easy to find in the
                // day's App log. A failure here flags an error, but the remaining start-up steps
                // still run.
                using (StreamWriter sw = new StreamWriter(_appPath, true))
                {
                    sw.WriteLine();
                    sw.WriteLine("-----------------------------------------------");
                    sw.Flush();
                    sw.Close();
                }

            }
            catch (Exception ex)
            {
                _errorInitialising = true;
                Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                Crashes.TrackError(ex, props);
            }

            // Runs after the separator, so the zip and cleanup progress lines land in today's App
            // log after the start-up marker.
            ZipPreviousLogs();
            DeleteUpdateFiles();

            // Sets the alarm only after zipping and cleanup have run, whether or not they
            // succeeded.
            _scheduleZipLogs = new ScheduledLogZipReceiver();
            _scheduleZipLogs.SetAlarm();

            // True only if no failure has been recorded on this instance so far, including
            // failures from earlier calls or from the zip and cleanup steps.
            return !_errorInitialising;
        }

        //=========================================================
        public void UpdateFilePaths()
        {
            // Calling this again after midnight points writes at new files. Until then, writes
            // keep going to the previous day's files.
            try
            {
                // Writers take the same lock, so none can write while the paths are only partly
                // updated.
                lock (_instance)
                {
                    // The date is day first, so each file name has the form App_ddMMyyyy.txt, and
                    // likewise for the other five files.
                    string todayString = DateTime.Now.ToString("ddMMyyyy");

                    _appPath = Path.Combine(_defaultPath, "App_" + todayString + ".txt");
                    _exceptionPath = Path.Combine(_defaultPath, "Exceptions_" + todayString + ".txt");
                    _enableScannerLogs = Path.Combine(_defaultPath, "EnableScanner_" + todayString + ".txt");
                    _networkLoggingPath = Path.Combine(_defaultPath, "Network_" + todayString + ".txt");
                    _freightScanLogsPath = Path.Combine(_defaultPath, "Freight_" + todayString + ".txt");
                    _pickDocketLogsPath = Path.Combine(_defaultPath, "Picks_" + todayString + ".txt");
                }
            }
            catch (Exception ex)
            {
                // A null folder makes Path.Combine throw on the first path, so no path is changed
                // (they stay null on a first run), and the error is flagged.
                _errorInitialising = true;
                Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                Crashes.TrackError(ex, props);
            }
        }

        //=========================================================
        public void ShutDownZipAlarm()
        {
            // The receiver exists only after Initialise, so this does nothing before that.
            if (_scheduleZipLogs != null)
            {
                _scheduleZipLogs.CancelAlarm();
            }
        }
        //=========================================================
        public string DefaultFolderPath
        {
            get { return _defaultPath; }
        }

        //=========================================================
        private void DeleteUpdateFiles()
        {
            //
            // Delete all APK files in the Smart directory. These could be left if the update process has an issue sometime. 
            // Don't want them coming up in the uploaded log zip files - just clutter
            //
            try
            {
                // Selects any path containing ".apk" anywhere, not only files with that extension.
                string[] files = Directory.GetFiles(_defaultPath).Where(f => (f.Contains(".apk"))).ToArray();
                foreach (string file in files)
                {
                    // Each delete is tried on its own, so one failure does not stop the rest.
                    // Failures go to both the App and Exceptions logs.
                    try
                    {
                        System.IO.File.Delete(file);
                        WriteLog("Deleted software update: " + System.IO.Path.GetFileName(file));
                    }
                    catch (Exception ex)
                    {
                        WriteLog("Error deleting software update: " + System.IO.Path.GetFileName(file));
                        WriteExceptionLog("DeleteUpdateFile - " + file, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only if listing the folder fails, and it marks initialisation as failed.
                _errorInitialising = true;
                Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                Crashes.TrackError(ex, props);
            }

        }
        //=========================================================
        public bool CheckIfLogsNeedToBeZipped()
        {
            //
            // Called by alarm that runs after-midnight
            //
            return (_lastZipDate.Date < DateTime.Now.Date);
        }

        //=========================================================
        public void ZipPreviousLogs()
        {
            //
            // Zip all log files last accessed before today
            //
            try
            {
                // Set before any work, so CheckIfLogsNeedToBeZipped returns false for the rest of
                // today even if zipping fails. The zip file name is also built from this value.
                _lastZipDate = DateTime.Now;

                // The cut-off is yesterday's date, and a file qualifies when its last-access date
                // is that day or earlier, meaning any day before today. For example, in a run at
                // 00:05, a file last accessed at 23:59 the previous day is zipped, while one
                // touched at 00:01 today stays.
                DateTime testDate = DateTime.Now.AddDays(-1).Date;
                WriteLog(string.Format("ZIP Log files - DefaultPath:'{0}' TestDate:{1:dd/MM/yyyy}", _defaultPath, testDate));
                // Any path containing ".txt" is a candidate, which covers all six dated logs this
                // class writes.
                string[] files = Directory.GetFiles(_defaultPath).Where(f => f.Contains(".txt")).ToArray();
                List<string> filesToBeZipped = new List<string>();

                // List of Files to be Zipped
                foreach (string file in files)
                {
                    // Age is judged by last-access time, not last-write time.
                    DateTime dateModified = System.IO.File.GetLastAccessTime(file);
                    if (dateModified.Date <= testDate)
                    {
                        filesToBeZipped.Add(file);
                    }
                }

                // When nothing qualifies, no zip file is created.
                if (filesToBeZipped.Count > 0)
                {
                    WriteLog(filesToBeZipped.Count.ToString() + " Files to be zipped");
                    // We are only zipping old files. Latest one is still in use

                    string zipFilename = Path.Combine(_defaultPath, _lastZipDate.ToString("ddMMyyyy_HHmmss") + ".zip");
                    // The zip is named from _lastZipDate as ddMMyyyy_HHmmss.zip in the same folder
                    // as the logs.
                    string[] srcFiles = filesToBeZipped.ToArray();

                    WriteLog("ZIP Log files - Last Zip date:" + testDate.ToString("dd/MM/yyyy"));

                    // FileMode.Create replaces any existing file of that name. The using blocks
                    // close both streams even if a copy throws.
                    using (FileStream fsOut = new FileStream(zipFilename, FileMode.Create))
                    using (ZipOutputStream zipStream = new ZipOutputStream(fsOut))
                    {
                        // Each source file is copied through this 1 KB buffer, one chunk at a
                        // time.
                        byte[] buffer = new byte[1024];

                        for (int i = 0; i < srcFiles.Length; i++)
                        {
                            // Add file to Zip
                            FileInfo fi = new FileInfo(srcFiles[i]);

                            Java.IO.FileInputStream inStream = new Java.IO.FileInputStream(fi.FullName);
                            // The entry name is the text after the last '/', so the archive holds
                            // plain file names without folders. For example, a path ending in
                            // "/App_ddMMyyyy.txt" becomes the entry "App_ddMMyyyy.txt".
                            ZipEntry zipEntry = new ZipEntry(srcFiles[i].Substring(srcFiles[i].LastIndexOf("/") + 1));

                            zipStream.PutNextEntry(zipEntry);

                            int length;
                            // The Java Read returns -1 at end of stream, so the loop stops at the
                            // first non-positive count.
                            while ((length = inStream.Read(buffer)) > 0)
                            {
                                zipStream.Write(buffer, 0, length);
                            }
                            // The entry must be closed before the next PutNextEntry.
                            zipStream.CloseEntry();

                            // The input is closed before the source log is deleted. Each log is
                            // removed as soon as its entry is complete, before the next file is
                            // read.
                            inStream.Close();
                            inStream.Dispose();
                            // Delete File
                            fi.Delete();
                        }
                        // Finish writes the zip's central directory, and the using blocks then
                        // close the streams.
                        zipStream.Flush();
                        zipStream.Finish();
                    }

                    WriteLog(filesToBeZipped.Count.ToString() + " Files zipped and deleted");

                }

            }
            catch (Exception ex)
            {
                // Flags an error and records the folder both in the Exceptions log and as a
                // Crashes property.
                _errorInitialising = true;
                WriteExceptionLog("ZipPreviousLogs - DefaultPath:" + _defaultPath, ex);
                Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                props.Add("DefaultPath", _defaultPath);
                Crashes.TrackError(ex, props);
            }
        }




        //=========================================================
        public void UploadZippedFiles()
        {
            try
            {
                WriteLog("UploadZippedFiles - Start");
                // Selects every path containing "zip", not only files ending in .zip.
                List<string> files = new List<string>(Directory.GetFiles(_defaultPath).Where(f => f.Contains("zip")));
                if (files.Count > 0)
                {

                    WriteLog("UploadZippedFiles - " + files.Count.ToString() + " Zip files to upload");
                    foreach (string zipFile in files)
                    {
                        // Each zip is uploaded on its own task that nothing awaits. This method
                        // returns before any upload finishes, and results show up only in the
                        // logs.
                        Task.Run(new Action(() => UploadZipFileTask(zipFile)));
                    }
                }
                else
                {
                    WriteLog("UploadZippedFiles - No Files to upload");
                }
            }
            catch (Exception ex)
            {
                // Failures here go only to the log files, not to Crashes.
                WriteLog("UploadZippedFiles Exception:" + ex.Message);
                WriteExceptionLog("UploadZippedFiles", ex);
            }
        }

        //=========================================================
        private async void UploadZipFileTask(string zipFile)
        {
            // Nothing awaits this async void method, so these catch blocks are where its failures
            // end up.
            try
            {
                RestServiceFunctions rest = new RestServiceFunctions();
                string fullZipFilePath = zipFile;
                // The whole file is read into memory and sent as one Base64 string.
                string zipFileData = Base64.EncodeToString(System.IO.File.ReadAllBytes(fullZipFilePath), Base64Flags.None);
                string zipFileName = System.IO.Path.GetFileName(fullZipFilePath);

                // Filled through SendZippedLogFiles' out parameter and used only in the success
                // log line.
                DateTime zippedOn = new DateTime();
                var response = await rest.SendZippedLogFiles(zipFileData, zipFileName, out zippedOn);

               // The zip is deleted only after a success status, so a failed upload stays on disk
               // for the next UploadZippedFiles call.
               if (response.IsSuccessStatusCode)
                {
                    Instance.WriteLog("ZipFile '" + zipFileName + "' uploaded. SentAt:" + zippedOn.ToString("HH:mm"));
                    // Delete the sent file
                    System.IO.File.Delete(fullZipFilePath);
                }
                else
                {
                    // A non-success status is logged through the REST helper, and the file is
                    // kept.
                    rest.LogDebug(string.Format("Upload zip filest - Error: {0}", response.StatusCode), false);
                }
            }
            catch (System.Threading.Tasks.TaskCanceledException tcEx)
            {
                // A cancellation is logged to both files along with whether cancellation was
                // requested, and the zip is kept.
                System.Threading.CancellationToken token = tcEx.CancellationToken;
                bool isCancelledRequested = tcEx.CancellationToken.IsCancellationRequested;

                string fsFilename = System.IO.Path.GetFileName(zipFile);
                WriteLog("UploadZippedFile '" + fsFilename + "' TaskCancelledException: " + tcEx.Message + " IsCancelRequest:" + isCancelledRequested);
                WriteExceptionLog("Task.UploadZippedFile '" + fsFilename + "' TaskCancelledException. IsCancelRequest:" + isCancelledRequested, tcEx);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a read error, is logged by file name, and the zip is
                // kept.
                string logFilename = System.IO.Path.GetFileName(zipFile);
                WriteLog("Task.UploadZippedFile - " + logFilename + " Exception:" + ex.Message);
                WriteExceptionLog("Task.UploadZippedFile - " + logFilename, ex);
            }


        }

        //=========================================================
        public void WriteLog(string description)
        {
            // All writers share this lock, so only one entry is written at a time across every log
            // file.
            lock (_instance)
            {
                try
                {
                    // Null until Initialise has built the paths, so calls made before then are
                    // dropped without notice.
                    if (_appPath != null)
                    {
                        // Opens the file in append mode (creating it if missing) and closes it on
                        // every call, so each entry is written out before the method returns.
                        using (StreamWriter sw = new StreamWriter(_appPath, true))
                        {
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Write failures are reported to Crashes rather than to a log file, since the
                    // file write is what failed.
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(ex, props);
                }
            }
        }

        //=========================================================
        public void WriteEnableScannerLog(string description)
        {
            lock (_instance)
            {
                try
                {
                    // Same append pattern as WriteLog, aimed at the EnableScanner file where
                    // EMDKScanner records its enable and disable calls.
                    if (_enableScannerLogs != null)
                    {
                        using (StreamWriter sw = new StreamWriter(_enableScannerLogs, true))
                        {
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(ex, props);
                }
            }
        }

        //=========================================================
        public void WriteExceptionLog(string description, Exception ex)
        {
            lock (_instance)
            {
                try
                {
                    if (_exceptionPath != null)
                    {
                        using (StreamWriter sw = new StreamWriter(_exceptionPath, true))
                        {
                            // Each entry starts with a blank line and a dashed rule, followed by
                            // the timestamped description and the full ex.ToString() text. A null
                            // ex throws here and is reported to Crashes instead.
                            sw.WriteLine();
                            sw.WriteLine("--------------------------------------");
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.WriteLine(ex.ToString());
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception exCrashes)
                {
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(exCrashes, props);
                }
            }
        }

        //=========================================================
        public void WriteNetworkLog(string description)
        {
            // Same pattern as WriteLog, writing to the Network file.
            lock (_instance)
            {
                try
                {
                    if (_networkLoggingPath != null)
                    {
                        using (StreamWriter sw = new StreamWriter(_networkLoggingPath, true))
                        {
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(ex, props);
                }
            }
        }

        //=========================================================
        public void WritePickDocketLog(string description)
        {
            // Same pattern as WriteLog, writing to the Picks file.
            lock (_instance)
            {
                try
                {
                    if (_pickDocketLogsPath != null)
                    {
                        using (StreamWriter sw = new StreamWriter(_pickDocketLogsPath, true))
                        {
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(ex, props);
                }
            }
        }
        //=========================================================
        public void WriteFreightScanLog(string description)
        {
            // Same pattern as WriteLog, writing to the Freight file.
            lock (_instance)
            {
                try
                {
                    if (_freightScanLogsPath != null)
                    {
                        using (StreamWriter sw = new StreamWriter(_freightScanLogsPath, true))
                        {
                            sw.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString(_LOG_DATE_FORMAT), description));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> props = HelperFunctions.AppCenterBasics(GetCallingMethodName());
                    Crashes.TrackError(ex, props);
                }
            }
        }


        //=========================================================
        private string GetCallingMethodName([System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            // CallerMemberName fills caller with the name of the member that called this method,
            // which labels Crashes reports with where they came from.
            return HelperFunctions.GetCallingMethodName("DebugLogWriter", caller);
        }
    }
}
