using System;
using System.Collections.Generic;


namespace SmartSCAN
{
    /// <summary>
    /// Stores all the completed stock take locations in a list
    /// When a location gets filtered or returned to you then it is once again added to this list
    /// </summary>
    public class StoredCompletedStockTakeLocations
    {
        /// <summary>
        /// One entry per stock-take job.
        /// </summary>
        public List<JobCompletedLocations> completedLocations { get; set; }
    }

    public class JobCompletedLocations
    {
        public int jobId { get; set; }

        public DateTime lastModified { get; set; }

        /// <summary>
        /// All of the job's counted locations are kept in this single string rather than in a list.
        /// </summary>
        public string barcodes { get; set; }
    }
}
