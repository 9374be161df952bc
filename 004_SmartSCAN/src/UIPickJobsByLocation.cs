/*
 * Groups pick jobs under one storage bin, identified by its id and full name.
 */
using SmartSCAN.UIClasses;
using System.Collections.Generic;

namespace SmartSCAN
{
    public class UIPickJobsByLocation : Java.Lang.Object
    {
        public int StorageBinId { get; set; }

        public string StorageBinFullName { get; set; }

        public List<UIPickJob> PickJobs { get; set; }
    }
}
