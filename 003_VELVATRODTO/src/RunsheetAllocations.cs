/*
 * Bundles the runsheet changes sent to a device: order changes, allocated jobs, standby status,
 * local job type changes and job data changes, plus the processing time. The two count properties
 * are computed from those lists.
 */
namespace VELVATRO.DTO {
    using System.Collections.Generic;

    public class RunsheetAllocations {
        /// <summary>
        /// Null-safe count: it returns 0 when the list is null. For example, a null list gives 0
        /// and a list of 3 gives 3. Newtonsoft writes this get-only value out as well.
        /// </summary>
        public int LocalJobChangesCount {
            get {
                return LocalJobTypeChanges?.Count ?? 0;
            }
        }

        public int JobDataChangesCount {
            get {
                return JobDataChanges?.Count ?? 0;
            }
        }

        public List<RunsheetOrder> OrderChanges { get; set; }
        public List<AllocatedJob> AllocatedJobs { get; set; }

        public StandbyStatusChanged StandyByChanged { get; set; }

        public List<LocalJobTypeChanges> LocalJobTypeChanges { get; set; }

        public List<AllocatedJob> JobDataChanges { get; set; }

        public double ProcessingTimeInSeconds { get; set; }


    }

    public class RunsheetOrder {
        public int ConsignmentID { get; set; }
        public int PickupOrder { get; set; }
        public int DeliveryOrder { get; set; }
    }

    public class StandbyStatusChanged {
        public int StandByEventId { get; set; }
        public StandyByStatus ChangedType { get; set; }
    }

}
