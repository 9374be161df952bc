/*
 * Carries message text aimed at a set of consignment ids, with the PUD message info.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class DriverJobMessages
    {
        /// <summary>
        /// Starts empty, so callers can add ids without creating the list.
        /// </summary>
        public List<int> ConsignmentIds { get; set; } = new List<int>();
        public string MessageText { get; set; }
        public PUDMessageInfo msg { get; set; }
    }
}
