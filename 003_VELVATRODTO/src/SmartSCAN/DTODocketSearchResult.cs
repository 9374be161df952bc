/*
 * Docket search results, each holding an id, number, license plate and SSCC flag, with processing
 * time defaulting to 0.
 */
namespace VELVATRO.DTO.SmartSCAN {
    using System.Collections.Generic;

    public class DTODocketSearchResultBase {
        public List<DTODocketSearchResult> DocketSearchResultList { get; set; }
        public double ProcessingTimeInSeconds { get; set; } = 0;

    }

    public class DTODocketSearchResult {
        public int id { get; set; }
        public string number { get; set; }
        public string LicensePlate { get; set; }
        public bool EnableSSCC { get; set; }
    }
}
