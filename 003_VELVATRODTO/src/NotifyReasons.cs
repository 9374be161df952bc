/*
 * Holds a list of notify reason texts, each with pickup and delivery flags, stamped with a numeric
 * LastUpdated value.
 */
namespace VELVATRO.DTO {
    using System;
    using System.Collections.Generic;

    public class NotifyReasons {
        public long LastUpdated { get; set; }
        /// <summary>
        /// Null unless it is set or deserialized.
        /// </summary>
        public List<NotifyReason> Reasons { get; set; }
    }

    public class NotifyReason {
        public string Description { get; set; }
        public Boolean PickupNotify { get; set; }
        public Boolean DeliveryNotify { get; set; }
    }
}
