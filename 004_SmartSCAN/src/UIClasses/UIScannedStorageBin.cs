/*
 * Holds a scanned bin's full name and its stock grouped by product.
 */
using System.Collections.Generic;

namespace SmartSCAN.UIClasses
{
    public class UIScannedStorageBin
    {
        public string FullName { get; set; }

        public List<UIScannedStorageBinStockProductGroup> Stock { get; set; }
    }
}
