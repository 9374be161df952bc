/*
 * Lists checklist items for a fleet group with a LastUpdatedUTC stamp; each item says whether it
 * applies at login, at logout, or both.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class FleetGroupChecklistItems
    {
        public long LastUpdatedUTC { get; set; }
        /// <summary>
        /// Items starts as an empty list, so a fresh instance can be enumerated without a null
        /// check.
        /// </summary>
        public List<FleetGroupChecklistItem> Items { get; set; } = new List<FleetGroupChecklistItem>();
    }

    public class FleetGroupChecklistItem
    {
        public int ItemId { get; set; }
        public string Description { get; set; }
        public bool OnLogin { get; set; }
        public bool OnLogout { get; set; }
    }
}
