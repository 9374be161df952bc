/*
 * AssetTypes bundles a LastUpdated stamp with an array of TTCAssetType records, each giving a
 * type's ID and name along with the ID and name of its depot and branch.
 */
using System;

namespace VELVATRO.DTO {

    public class AssetTypes {
        public Int64 LastUpdated { get; set; }
        public TTCAssetType[] Types { get; set; }
    }

    public class TTCAssetType {
        public Int32 TypeID { get; set; }

        public String Type { get; set; }

        public Int32 DepotID { get; set; }
        public String Depot { get; set; }
        
        public Int32 BranchID { get; set; }
        public String Branch { get; set; }
    }
}
