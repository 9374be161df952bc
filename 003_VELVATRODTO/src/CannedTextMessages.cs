/*
 * Carries a list of canned text messages stamped with a long LastUpdated value.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class CannedTextMessages
    {
        public long LastUpdated { get; set; }
        public List<string> CannedMessages { get; set; }
    }
}
