/*
 * Bundles consignment and allocation id pairs with an acknowledgement date and sender info;
 * AckList starts empty rather than null.
 */
namespace VELVATRO.DTO {
    using System;
    using System.Collections.Generic;

    public class JobAcknowldgements {

        public List<JobAcknowledgement> AckList { get; set; } = new List<JobAcknowledgement>();
        public DateTime AckDate { get; set; }
        public PUDMessageInfo Msg { get; set; }

        public class JobAcknowledgement {
            public int ConsignmentId { get; set; }
            public int AllocationId { get; set; }
        }
    }

}
