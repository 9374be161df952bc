/*
 * Describes one problem raised against an asset's section and subsection, with sender details,
 * defect data and severity flags.
 */
using System;

namespace VELVATRO.DTO
{
    public class DTOReportIssue
    {
        public PUDMessageInfo PudMsg { get; set; }

        public int AssetId { get; set; }
        public int AssetRecordTypeId { get; set; }

        public int SectionId { get; set; }

        public int SubsectionId { get; set; }

        public string Description { get; set; }
        
        public bool IsDefect { get; set; }

        public string DefectNumber { get; set; }

        /// <summary>
        /// Critical, Medium and Low are separate flags, so nothing in this class stops more than
        /// one of them being true at once.
        /// </summary>
        public bool Critical { get; set; }

        public bool Medium { get; set; }

        public bool Low { get; set; }

        /// <summary>
        /// Identifier used to link the problem images
        /// </summary>
        public Guid Guid { get; set; }

    }
}
