/*
 * Holds freight scan results. An FScanData pairs a PUDMessageInfo with a list of FSCons, and each
 * FSCons names a consignment by number, ID and AllocationType and holds the FSItem barcodes
 * scanned against it with their scan dates. AllocatedJob.PUDScans reuses FSCons, comparing
 * ScannedItems.Count with TotalItems. The Dispose methods empty the lists and drop references;
 * they are plain methods and the classes do not implement IDisposable.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO {
    
    public class FScanData {
        public PUDMessageInfo       Message { get; set; }
        public List<FSCons>         ScannedConsignments { get; set; }

        public FScanData() {
            ScannedConsignments = new List<FSCons>();
        }

        public void AddFSConsData(FSCons data) {
            ScannedConsignments.Add(data);
        }

        /// <summary>
        /// Sums ScannedItems.Count over every consignment, so two consignments with 3 and 4 items
        /// give 7; it reads each list directly, so every FSCons must still be undisposed.
        /// </summary>
        [JsonIgnore]
        public Int32 ScannedItemCount {
            get {
                Int32 ret = 0;
                foreach (var con in ScannedConsignments) {
                    ret += con.ScannedItems.Count;
                }
                return ret;
            }
        }

        /// <summary>
        /// Clears GpsPos on the message object itself and leaves ScannedConsignments null, so
        /// AddFSConsData and ScannedItemCount cannot be used afterwards; call this last.
        /// </summary>
        public void Dispose() {
            if (Message != null) {
	            Message.GpsPos = null;
	            Message = null;
            }
            foreach(var scan in ScannedConsignments) {
	            scan.Dispose();
            }
            ScannedConsignments.Clear();
            ScannedConsignments = null;
        }
    }

    public class FSCons {
        public FSCons() {
            ScannedItems = new List<FSItem>();
        }

        public AllocationType Type { get; set; }

        public String ConNumber { get; set; }

        public Int32 ConID { get; set; }

        public List<FSItem> ScannedItems { get; set; }
        /// <summary>
        /// TotalItems is not serialized, so a deserialized FSCons reports 0 here until it is set.
        /// </summary>
        [JsonIgnore]
        public Int32 TotalItems { get; set; }

        public String AddedFromJob { get; set; }

        public void Dispose() {
            if (ScannedItems != null) {
	            ScannedItems.Clear();
	            ScannedItems = null;
            }
        }
    }

    public class FSItem {
        public Int32    Item { get; set; }
        public String   Barcode { get; set; }
        public DateTime ScanDate { get; set; }

        public FSItem () {
        }
    }
}
