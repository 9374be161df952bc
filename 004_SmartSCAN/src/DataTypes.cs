/*
 * Defines the data carried for a put-away docket: a description plus a list of rows. Each row is
 * filled from a WMS job detail DTO. Scan-related fields on a row are left for later assignment.
 */
using System;
using System.Collections.Generic;

namespace SmartSCAN
{
    public class PutDocketDetail : Java.Lang.Object
    {
        public string AllocatedDescription { get; set; }
        /// <summary>
        /// Starts as an empty list, so rows can be added without a null check.
        /// </summary>
        public List<PutDocketDetailRow> details = new List<PutDocketDetailRow>();

    }

    public class PutDocketDetailRow : Java.Lang.Object
    {
        /// <summary>
        /// Copies only code, description, license plate, preferred location and quantity summary
        /// from the DTO. Batch, SSCC and the GTIN fields stay null until set elsewhere, and serial
        /// starts as "N/A".
        /// </summary>
        public PutDocketDetailRow(VELVATRO.DTO.SmartSCAN.WMS.DTOJobDetail jd)
        {
            this.pCode = jd.pCode;
            this.pDesc = jd.pDesc;
            this.licensePlate = jd.licensePlate;
            this.preferredLocation = jd.prefLocation;
            this.qtySummary = jd.qtySummary;
        }

        public string pDesc { get; set; }
        public string pCode { get; set; }
        public string licensePlate { get; set; }
        public string batch { get; set; }
        public string sscc { get; set; }
        public string gtin8 { get; set; }
        public string gtin13 { get; set; }
        public string gtin14 { get; set; }
        public string serial { get; set; } = "N/A";
        public string qtySummary { get; set; }
        public string preferredLocation { get; set; }

    }
}
