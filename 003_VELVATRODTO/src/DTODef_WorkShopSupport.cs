/*
 * TTMAssetSnapshots bundles a LastUpdated stamp with an array of TTMAssetSnapshot records, one per
 * asset. Each record gives the snapshot type and status both as an int and as text, whether the
 * asset is roadworthy and why not, and its allocated driver, team, asset type, depot and branch,
 * each as an ID paired with a code or name.
 */
using System;

namespace VELVATRO.DTO {
    public class TTMAssetSnapshots {
        public Int64 LastUpdated { get; set; }
        
        public TTMAssetSnapshot[] Snapshots { get; set; }
    }

    public class TTMAssetSnapshot {
        public int ID { get; set; }

        public int SnapshotType { get; set; }
        public string SnapshotTypeStr { get; set; }

        public int Status { get; set; }
        public string StatusStr { get; set; }

        public Boolean Roadworthy { get; set; }
        public String ReasonNotRoadworthy { get; set; }


        public int AllocatedDriverID { get; set; }
        public String AllocatedDriverCode { get; set; }
        
        public int AllocatedTeamID { get; set; }
        public String AllocatedTeamCode { get; set; }

        public int AssetTypeID { get; set; }
        public String AssetType { get; set; }

        public int DepotID { get; set; }
        public String Depot { get; set; }

        public int BranchID { get; set; }
        public String Branch { get; set; }
    }
}
