/*
 * Links a number to its pallet and LPN list, with detail line, source job and split ids;
 * PalletNumber starts as "" and LPNs as an empty list.
 */
namespace VELVATRO.DTO {
    using System.Collections.Generic;

    public class LPNCons {
        public string Number { get; set; }
        public string PalletNumber { get; set; } = "";
        public List<string> LPNs { get; set; } = new List<string>();
        public int? ConsignmentDetailLineID { get; set; }
        public bool IsPrimary { get; set; }
        public string AddedFromJob { get; set; }
        public int? AddedFromSplitID { get; set; }
        public bool SentViaAPI { get; set; }
    }
}
