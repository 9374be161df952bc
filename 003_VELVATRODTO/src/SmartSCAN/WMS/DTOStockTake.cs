/*
 * Models the stock-take exchange: jobs with the locations to count, location checks,
 * unit-of-measure choices, a confirmed count and its reply, and a location-complete request and
 * its reply. Request types carry SSMessageInfo and a ToString for logging, and replies carry an
 * error message.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.WMS {

    public class DTOStockTakeJob {
        public int jobId { set; get; }               //1
        public int? AccountOwnerID { set; get; }     //2
        public string accOwnerName { set; get; }     //3
        public string number { set; get; }           //4
        public List<DTOStockTakeLocation> locationsPlusBarcodes { get; set; } //5
        public int LocationCount { get; set; }   //6
        /// <summary>
        /// JsonIgnore keeps this member out of the JSON, so it never crosses the wire and reads as
        /// 0 after deserializing.
        /// </summary>
        [JsonIgnore]
        public int LocationCountRemaining { get; set; }   //7
    }

    /// <summary>
    /// Holds the stock take job list and the processing time
    /// </summary>
    public class DTOStockTakeJobBase {
        public double ProcessingTimeInSeconds { get; set; }
        public List<DTOStockTakeJob> DTOStockTakeJobList { get; set; }
    }

    /// <summary>
    /// LocationName and Barcode
    /// </summary>
    public class DTOStockTakeLocation {
        public string name { get; set; }    //1
        public string barcode { get; set; } //2
    }

    public class DTOCheckWmsLocationResponse {
        public string fullName { get; set; }
        public string license { get; set; }
        /// <summary>
        /// Null here means no value was given, which is distinct from any StorageType member or
        /// from false.
        /// </summary>
        public StorageType? storageType { get; set; }
        public int StorageBinId { get; set; }
        public bool? enabled { get; set; }
    }

    public class DTOProductUOM {
        public string pUOMName { get; set; }
        public int pUOMId { get; set; }
    }

    public class DTOConfirmStockTake {
        public int jobId { get; set; }
        public string jobNo { get; set; }
        public string license { get; set; }
        public string pCode { get; set; }
        public string uom { get; set; }
        public int uomId { get; set; }
        public decimal ppQty { get; set; }
        public string serial { get; set; }
        public string batch { get; set; }
        public string expiry { get; set; }
        public string locName { get; set; }
        public string locBarcode { get; set; }

        public string comments { get; set; }

        public int detailId { get; set; }

        public SSMessageInfo msg { get; set; }

        /// <summary>
        /// Math.Round on a decimal rounds half to even, so ppQty 1.23455 prints as 1.2346 and
        /// 1.23465 also prints as 1.2346. ppQty itself is unchanged.
        /// </summary>
        public override string ToString() {
            return string.Format("Job:{0}[{1}] - License:{2} - Qty:{3} - PCode:{4} UOM:{5} - Loc:{6}",
                jobNo, jobId, license, Math.Round(ppQty, 4), pCode, uom, locBarcode);
        }
    }

    public class DTOConfirmStockTakeResponse {
        public string errMsg { get; set; }

        public DTOStockTakeJob job { get; set; }

        /// <summary>
        /// Clears only the job reference. The class is not IDisposable, so this runs only when
        /// called directly.
        /// </summary>
        public void Dispose() {
            job = null;
        }
    }

    public class DTOCompleteLocation {
        public string name { get; set; }
        public string barcode { get; set; }
        public int jobId { get; set; }
        public string jobNo { get; set; }
        public SSMessageInfo msg { get; set; }

        /// <summary>
        /// For job J8 with id 4, name A1 and barcode B2 this gives "Job:J8[4] - Name:A1 -
        /// Barcode:B2".
        /// </summary>
        public override string ToString() {
            return string.Format("Job:{0}[{1}] - Name:{2} - Barcode:{3}",
                jobNo, jobId, name, barcode);
        }
    }

    public class DTOCompleteLocationResponse {
        public string errMsg { get; set; }
    }
}
