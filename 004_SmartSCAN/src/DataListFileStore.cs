/*
 * Keeps stock-take progress and network-change events on disk as JSON files so they survive an app
 * restart. Initialise has to run first: it builds and creates the two folders, then loads the
 * completed stock-take locations into the shared Database singleton. After that,
 * AddCompletedStocktakeLocation changes that in-memory list and rewrites the whole file.
 * PurgeStockCompletedLocations trims old entries from the same list but does not save it. Network
 * events are written one file per event id and read back as a batch. Each failure is reported
 * through RestServiceFunctions and DebugLogWriter and is not rethrown.
 */
using Obdero.ErpShared;
using System;
using System.Collections.Generic;
using System.IO;
using VELVATRO.DTO.SmartSCAN;
using Newtonsoft.Json;
using static SmartSCAN.NetworkStateReceiver;
using System.Linq;

namespace SmartSCAN
{
    public class DataListFileStore
    {
        /// <summary>
        /// Both folder paths stay null until Initialise sets them, so any path built before that
        /// call points nowhere.
        /// </summary>
        private string _exceptionsFolder;
        private string _dataFolder;
        private const string _unhandledExceptionFilename = "UnhandledException_{0}.json";
        private const string _completedStockTakeLocation = "CompletedStockTakeLocations.json";
        /// <summary>
        /// The {0} placeholder takes the event's UniqueId, so each distinct id gets its own file
        /// and a repeated id replaces the earlier file.
        /// </summary>
        private const string _networkEventFileName = "NetworkEvent_{0}.json";

        /// <summary>
        /// Created eagerly and shared by all callers; the private constructor stops any second
        /// instance being made.
        /// </summary>
        private static readonly DataListFileStore _instance = new DataListFileStore();
        public static DataListFileStore Instance
        {
            get => _instance;
        }

        private DataListFileStore()
        {
        }

        public void Initialise(string defaultPath)
        {
            _exceptionsFolder = Path.Combine(defaultPath, "UnhandledExceptions");
            _dataFolder = Path.Combine(defaultPath, "StoredData");
            if (!Directory.Exists(_exceptionsFolder))
            {
                Directory.CreateDirectory(_exceptionsFolder);
            }
            if (!Directory.Exists(_dataFolder))
            {
                Directory.CreateDirectory(_dataFolder);
            }
            // This runs only after the data folder exists, and it leaves
            // Database.Instance.CompletedStockTakeLocations set on every path that does not throw.
            ReadCurrentCompletedStockTakeLocations();
        }

        private void ReadCurrentCompletedStockTakeLocations()
        {
            var path = Path.Combine(_dataFolder, _completedStockTakeLocation);
            var db = Database.Instance;
            if (File.Exists(path))
            {
                using (var file = File.OpenRead(path))
                using (var reader = new JsonTextReader(new StreamReader(file)))
                {
                    var serializer = new JsonSerializer();
                    db.CompletedStockTakeLocations = serializer.Deserialize<StoredCompletedStockTakeLocations>(reader);
                    // Deserialize returns null for an empty file, so that case falls through to
                    // the same empty store as a missing file.
                    if (db.CompletedStockTakeLocations != null)
                    {
                        PurgeStockCompletedLocations(db);
                    }
                    else
                    {
                        db.CompletedStockTakeLocations = new StoredCompletedStockTakeLocations();
                        db.CompletedStockTakeLocations.completedLocations = new List<JobCompletedLocations>();
                    }
                }
            }
            else
            {
                db.CompletedStockTakeLocations = new StoredCompletedStockTakeLocations();
                db.CompletedStockTakeLocations.completedLocations = new List<JobCompletedLocations>();
            }
        }

        /// <summary>
        /// Removes entries whose lastModified is more than seven days before now, but only from
        /// memory; the file keeps them until the next AddCompletedStocktakeLocation rewrites it.
        /// </summary>
        public void PurgeStockCompletedLocations(Database db)
        {
            try
            {
                List<JobCompletedLocations> purge = new List<JobCompletedLocations>();
                // Matches are collected first and removed afterwards, because removing from a List
                // while a foreach walks it throws.
                foreach (var comp in db.CompletedStockTakeLocations.completedLocations)
                {
                    // Worked case: if it is now the 10th at 12:00, the cutoff is the 3rd at 12:00,
                    // so an entry modified on the 3rd at 11:00 is purged and one modified at 13:00
                    // is kept.
                    if (DateTime.Now.AddDays(-7) > comp.lastModified)
                    {
                        purge.Add(comp);
                    }
                }
                if (purge.Count > 0)
                {
                    var exist = db.CompletedStockTakeLocations;
                    foreach (var i in purge)
                    {
                        exist.completedLocations.Remove(i);
                    }
                    DebugLogWriter.Instance.WriteLog(string.Format("{0} StockTakeJobCompletions purged", purge.Count()));
                    purge.Clear();
                }
            }
            catch (System.Exception e)
            {
                string funcName = "DataListFileStore.PurgeStockCompletedLocations";
                new RestServiceFunctions().LogError(e, funcName);
                DebugLogWriter.Instance.WriteExceptionLog(funcName, e);
            }
        }

        /// <summary>
        /// Records that a location barcode is done for a job, then writes the entire in-memory
        /// store back to the file.
        /// </summary>
        public void AddCompletedStocktakeLocation(int jobid, string locBarcode)
        {
            try
            {
                var path = Path.Combine(_dataFolder, _completedStockTakeLocation);
                // A new entry is added only when none exists for the job, so this method keeps at
                // most one entry per jobId.
                var current = Database.Instance.CompletedStockTakeLocations.completedLocations.Where(f => f.jobId == jobid).FirstOrDefault();
                if (current == null)
                {
                    current = new JobCompletedLocations();
                    current.barcodes = locBarcode;
                    current.jobId = jobid;
                    Database.Instance.CompletedStockTakeLocations.completedLocations.Add(current);
                }
                else
                {
                    // The barcodes are held as one comma-joined string; for example, "A1,B2" plus
                    // "C3" becomes "A1,B2,C3", while adding "B2" again leaves it unchanged.
                    var barcodes = current.barcodes.Split(',').ToList();
                    if (!barcodes.Contains(locBarcode))
                    {
                        barcodes.Add(locBarcode);
                        current.barcodes = string.Join(",", barcodes.ToArray());
                    }
                }
                // This is refreshed even when the barcode was already present, which pushes the
                // job's seven-day purge cutoff back.
                current.lastModified = DateTime.Now;
                FileStream backupFile = null;
                // An existing file is truncated so that a shorter JSON body leaves no trailing
                // bytes from the previous write.
                if (File.Exists(path))
                {
                    backupFile = File.Open(path, FileMode.Truncate);
                }
                else
                {
                    backupFile = File.Create(path);
                }
                using (backupFile)
                using (JsonWriter reader = new JsonTextWriter(new StreamWriter(backupFile)))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(reader, Database.Instance.CompletedStockTakeLocations);
                }
            }
            catch (System.Exception e)
            {
                string funcName = "DataListFileStore.AddCompletedStocktakeLocation";
                new RestServiceFunctions().LogError(e, funcName);
                DebugLogWriter.Instance.WriteExceptionLog(funcName, e);
            }
        }

        public void AddNetworkEvent(NetworkchangedEvent changed)
        {
            try
            {
                var fileName = string.Format(_networkEventFileName, changed.UniqueId);
                var path = Path.Combine(_dataFolder, fileName);
                FileStream backupFile = null;
                if (File.Exists(path))
                {
                    backupFile = File.Open(path, FileMode.Truncate);
                }
                else
                {
                    backupFile = File.Create(path);
                }
                using (backupFile)
                using (JsonWriter reader = new JsonTextWriter(new StreamWriter(backupFile)))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(reader, changed);
                }
            }
            catch (System.Exception e)
            {
                string funcName = "DataListFileStore.AddNetworkEvent";
                new RestServiceFunctions().LogError(e, funcName);
                DebugLogWriter.Instance.WriteExceptionLog(funcName, e);
            }
        }

        /// <summary>
        /// Returns every event that could be read; a file that fails to open or parse is logged and
        /// skipped, and the others are still returned.
        /// </summary>
        public List<NetworkchangedEvent> ReadStoredNetworkEvents()
        {
            List<NetworkchangedEvent> ret = new List<NetworkchangedEvent>();
            // Only the data folder is searched, for names that begin with the same prefix used by
            // AddNetworkEvent.
            string[] files = Directory.GetFiles(_dataFolder, "NetworkEvent*");
            foreach (var file in files)
            {
                try
                {
                    using (var fileStore = System.IO.File.OpenRead(file))
                    using (var reader = new JsonTextReader(new StreamReader(fileStore)))
                    {
                        var serializer = new JsonSerializer();
                        var deviceDetails = serializer.Deserialize<NetworkchangedEvent>(reader);
                        ret.Add(deviceDetails);
                    }
                }
                catch (System.Exception e)
                {
                    var funcName = "DataListFileStore.ReadStoredNetworkEvents";
                    new RestServiceFunctions().LogError(e, funcName);
                    DebugLogWriter.Instance.WriteExceptionLog(funcName, e);
                }
            }
            return ret;
        }
    }
}
